/*
 * Holds the credit deposit request recorded against an agency (transaction mode, amount, remarks
 * and an optional transaction id) and the outcome of saving it.
 */
namespace Admin.DTO
{
    public class CreditDepositSaveRequest
    {
        public int AgencyId { get; set; }
        public string? TransactionMode { get; set; }
        public decimal Amount { get; set; }
        public string? Remarks { get; set; }
        public long TransactionId { get; set; }
    }

    public class CreditDepositSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
    }
}
