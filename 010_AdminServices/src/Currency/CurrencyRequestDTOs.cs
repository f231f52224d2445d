/*
 * Carries a currency conversion save request into CurrencyService.Save, and carries the outcome
 * back out as a success flag, a message and an affected row count.
 */
namespace Admin.Services.Currency
{
    /// <summary>
    /// Create/edit payload for a currency conversion.
    /// </summary>
    public class SaveCurrencyRequest
    {
        public int IsEdit { get; set; }
        public int IATABranchId { get; set; }
        public string FromCurrencyCode { get; set; }   // e.g., MYR
        public string ToCurrencyCode { get; set; }     // e.g., AUD
        /// <summary>
        /// Must be positive unless IsOnlineRate is set. Save stores the inverse of this value, so a
        /// typed 4 is kept as 0.25.
        /// </summary>
        public decimal CurrencyRatio { get; set; }     // conversion rate value
        public int DecimalPoints { get; set; }
        public decimal DeviationLimit { get; set; }
        public bool IsOnlineRate { get; set; }
        public decimal SupplierConversionRatio { get; set; }
        public decimal Commision { get; set; }
        public bool IsPerCommission { get; set; }
        public string UserName { get; set; }
    }

    public class CurrencySaveResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Set only on success, from the row count the repository returns.
        /// </summary>
        public int RowsAffected { get; set; }
    }
}
