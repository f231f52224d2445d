/*
 * Holds the agency top-up (bank payment) shapes: the save request an agency submits, the approval
 * request a finance admin sends with the new status, the outcome of either call, and the list row
 * read back from the bank-transfer procedures. Amounts are doubles, as the procedure takes them.
 */
namespace Admin.DTO
{
    /// <summary>
    /// BankPaymentId 0 creates a new top-up, which the service saves with Status 1 (authorization
    /// pending); a positive id edits that payment.
    /// </summary>
    public class AgencyTopupSaveRequest
    {
        public long BankPaymentId { get; set; }
        public int AgencyId { get; set; }
        public int BankInfoId { get; set; }
        public string? ReceiptURL { get; set; }
        public double Amount { get; set; }
        public string? Currency { get; set; }
        public int Status { get; set; }
        public string? Remark { get; set; }
        public double AmountInBaseCurrency { get; set; }
        public string? PaymentMode { get; set; }
        public int IATABranchId { get; set; }
        public int BranchUnitId { get; set; }
    }

    /// <summary>
    /// Status 2 authorizes and 3 rejects the payment; the other fields are sent again with it.
    /// </summary>
    public class AgencyTopupApprovalRequest
    {
        public long BankPaymentId { get; set; }
        public int AgencyId { get; set; }
        public int BankInfoId { get; set; }
        public string? ReceiptURL { get; set; }
        public double Amount { get; set; }
        public string? Currency { get; set; }
        public int Status { get; set; }
        public string? Remark { get; set; }
        public double AmountInBaseCurrency { get; set; }
        public string? PaymentMode { get; set; }
        public int IATABranchId { get; set; }
        public int BranchUnitId { get; set; }
    }

    public class AgencyTopupSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long BankPaymentId { get; set; }
    }

    /// <summary>
    /// StatusText is the procedure's DisplayStatus, or the status's own label when that is empty.
    /// </summary>
    public class AgencyTopupListItem
    {
        public long BankPaymentID { get; set; }
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
        public string? AccountCode { get; set; }
        public string? AccountNumber { get; set; }
        public string? BankName { get; set; }
        public double Amount { get; set; }
        public string? Currency { get; set; }
        public int Status { get; set; }
        public string? StatusText { get; set; }
        public string? ReceiptURL { get; set; }
        public string? Remark { get; set; }
        public DateTime? CreatedDate { get; set; }
        public int IATABranchId { get; set; }
        public int BranchUnitId { get; set; }
    }
}
