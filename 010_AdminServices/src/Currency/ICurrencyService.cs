using Admin.DTO;

namespace Admin.Services.Currency;

/// <summary>
/// Currency Management for the DORSARIO v12 Admin Panel.
///
/// All rates are stored as "1 unit of currency = N agent currency". The SPs
/// handle line-through pricing (pre-markup) vs selling rates (post-markup)
/// automatically; the UI just collects the agent currency and the line-through
/// rate as raw percentages.
/// </summary>
public interface ICurrencyService
{
    /// <summary>
    /// List rates filtered by display flag and branch scope.
    /// isDisplay = 1 → show only active entries;  0 → show inactive;  2 → all.
    /// </summary>
    Task<List<CurrencyDTO>> GetRates(int isDisplay, int iataBranchId, string? searchedCurrency, int? userIataBranchId, bool isTravelAgent);

    /// <summary>Return all rates (active + inactive) for the given parent branch scope.</summary>
    Task<List<CurrencyDTO>> GetAllRates(int iataBranchId, int? userIataBranchId, bool isTravelAgent);

    /// <summary>Return a single rate row by CurrencyMainID (used for edit mode fetch).</summary>
    Task<CurrencyDTO?> GetById(int currencyMainId);

    /// <summary>
    /// Create (CurrencyMainId=0) or update (CurrencyMainId&gt;0) a rate entry.
    /// Percentages are normalized before calling the SPs:
    ///   Exchange Rate → +1.9%, Line Through Rate → +2%.
    /// Agent Wallet Management is queued so the save path stays responsive.
    /// </summary>
    Task<CurrencySaveResult> Save(SaveCurrencyRequest request);

    /// <summary>Toggle IsDisplay between 0 (inactive) and 1 (active). Used by the active/inactive switch.</summary>
    Task<bool> ToggleDisplay(int currencyMainId);

    /// <summary>
    /// Returns all dropdown catalogs and permission flags needed by the Currency Rate drawer
    /// in a single request. Replaces the former GetCurrencies() + GetIataBranches() pair.
    /// </summary>
    Task<CurrencyLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin);
}
