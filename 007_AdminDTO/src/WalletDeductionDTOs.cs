/*
 * Holds the wallet deduction request (agency, amount, remarks and an optional transaction id), the
 * outcome of saving it, and an agency's wallet balances that the deduction is checked against.
 */
namespace Admin.DTO
{
    /// <summary>
    /// Amount is given as a positive number; the repository records it as a negative movement.
    /// </summary>
    public class WalletDeductionSaveRequest
    {
        public int AgencyId { get; set; }
        public decimal Amount { get; set; }
        public string? Remarks { get; set; }
        public long TransactionId { get; set; }
    }

    public class WalletDeductionSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
    }

    public class AgencyWalletBalance
    {
        public int AgencyId { get; set; }
        public decimal AvailableCreditBalance { get; set; }
        public decimal AvailableDepositBalance { get; set; }
        public decimal AvailableOutstandingBalance { get; set; }
    }
}
