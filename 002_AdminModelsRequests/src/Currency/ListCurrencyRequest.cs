/*
 * Lists currencies for one IATA branch id, which is zero when omitted.
 */
namespace Admin.Models.Requests.Currency;

public sealed class ListCurrencyRequest
{
    public int IataBranchId { get; set; }
}
