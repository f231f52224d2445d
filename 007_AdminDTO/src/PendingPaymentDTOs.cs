/*
 * Holds the pending-payment shapes: an agency's balances and limit flags, one unallocated
 * transaction with its outstanding amount, the request that allocates a payment to a transaction,
 * and the outcome of that allocation.
 */
namespace Admin.DTO
{
    public class PendingPaymentAgencyItem
    {
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
        public string? AccountNumber { get; set; }
        public decimal AvailableCreditBalance { get; set; }
        public decimal AvailableDepositBalance { get; set; }
        public decimal AvailableOutstandingBalance { get; set; }
        public bool IsActiveCreditLimit { get; set; }
        public bool IsActiveDebitLimit { get; set; }
    }

    /// <summary>
    /// TripDate and TransactionDate are text formatted dd/MM/yyyy, or null when the row has none.
    /// OutstandingBalance is always positive.
    /// </summary>
    public class PendingPaymentTransactionItem
    {
        public int TransactionId { get; set; }
        public int AgencyId { get; set; }
        public string? BookingRefNumber { get; set; }
        public decimal OutstandingBalance { get; set; }
        public string? TripDate { get; set; }
        public string? EndPoint { get; set; }
        public string? TransactionDate { get; set; }
        public int TransactionStatus { get; set; }
        public double TotalAmount { get; set; }
        public string? Currency { get; set; }
        public int DecimalPoints { get; set; }
        public string? BookedCurrency { get; set; }
        public double BookedConvertionRate { get; set; }
        public string? ServiceType { get; set; }
        public string? SupplierPNR { get; set; }
        public double AvailableDepositBalance { get; set; }
    }

    public class AllocatePendingPaymentRequest
    {
        public int AgencyId { get; set; }
        public int TransactionId { get; set; }
        public decimal AllocatedAmount { get; set; }
        public string? PayCurrency { get; set; }
        public string? ReferenceNumber { get; set; }
        public string? Remarks { get; set; }
    }

    public class AllocatePendingPaymentResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public int RowsAffected { get; set; }
    }
}
