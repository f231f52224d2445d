/*
 * Rate query by branch and search text; IsDisplay is an integer that defaults to 1.
 */
namespace Admin.Models.Requests.Currency;

public sealed class GetCurrencyRatesRequest
{
    public int IataBranchId { get; set; }
    public string? Search { get; set; }
    public int IsDisplay { get; set; } = 1;
}
