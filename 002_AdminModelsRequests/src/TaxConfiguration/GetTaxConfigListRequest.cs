/*
 * Tax configuration filters by branch, agency, transaction type, sub-property and optional
 * country; the integer ids default to zero.
 */
namespace Admin.Models.Requests.TaxConfiguration;

public sealed class GetTaxConfigListRequest
{
    public int IataBranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public int SubPropertyId { get; set; }
    public string? Country { get; set; }
}
