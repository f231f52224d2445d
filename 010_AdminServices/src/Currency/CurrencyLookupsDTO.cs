/*
 * Carries the lookup lists for a currency screen: companies, currencies and branches, plus the
 * current user's branch id and super-admin flag.
 */
using Admin.DTO;

namespace Admin.Services.Currency;

public class CurrencyLookupsDTO
{
    public int CurrentUserIATABranchId { get; set; }
    public bool IsSuperAdmin { get; set; }
    public List<CompanyDTO> Companies { get; set; } = new();
    public List<CurrencyOptionDTO> Currencies { get; set; } = new();
    public List<CurrencyBranchOption> Branches { get; set; } = new();
}
