using Admin.DTO;

namespace Admin.Services.Currency
{
    /// <summary>
    /// Branch row with company metadata — shape needed by the Currency
    /// Conversion branch picker.
    /// </summary>
    public class CurrencyBranchOption
    {
        public int IATABranchId { get; set; }
        public string BranchName { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Base currency code of the branch.
        /// </summary>
        public string BranchCurrencyCode { get; set; }
    }
}
