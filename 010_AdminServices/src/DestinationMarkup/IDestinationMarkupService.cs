/*
 * Manages route markups: a filtered list, one-row reads, and a save that takes the caller's user
 * name, branch and super-admin flag. Rows are toggled and deleted by an int discount id. Several
 * dropdown sources feed the edit form. These lookups chain from company to branch to agency, and
 * from transaction type to APIs and criteria, so each depends on the selection before it.
 */
using Admin.DTO;

namespace Admin.Services.DestinationMarkup;

/// <summary>
/// Destination Markup — admin-defined surcharge on top of airline fares for
/// specific routes (departure-destination pairs).
///
/// Sprocs tự derive markup scope (Branch Unit / Agency / HAP) từ discount_level.
/// Service chỉ validate scenario-driven (Branch có thể để 0 khi discount_level=0;
/// BUAH bắt buộc agencyName; Main HAP branch + agencyName phụ thuộc vào selectedCriteria).
/// </summary>
public interface IDestinationMarkupService
{
    /// <summary>
    /// The two trailing filters default to null, so callers can omit the currency and agency
    /// narrowing.
    /// </summary>
    Task<List<DestinationMarkupListRow>> GetList(
        int mode,
        int iataBranchId,
        int agencyId,
        int apiId,
        int transactionTypeId,
        string? filterName,
        int? userIataBranchId,
        bool isTravelAgent,
        string? currencyFilter = null,
        IReadOnlyList<int>? agencyFilter = null);

    Task<DestinationMarkupDetail?> GetById(int discountId);

    /// <summary>Lưu Destination Markup. Sprocs tự derive scope.</summary>
    Task<MarkupSaveResult> Save(
        SaveDestinationMarkupRequest req,
        string? userName,
        int? userIataBranchId,
        bool isSuperAdmin,
        bool nameOptional = false);

    Task<bool> ToggleActive(int discountId);
    Task<bool> Delete(int discountId);

    /// <summary>
    /// Takes the caller's nullable branch and super-admin flag, so the lookups returned can differ
    /// by caller.
    /// </summary>
    Task<DestinationMarkupLookupsDTO> GetBootstrapLookups(int? userIataBranchId, bool isSuperAdmin);
    Task<List<BranchDTO>> GetBranchesForCompany(int companyId);
    Task<List<AgencyLookupDTO>> GetAgenciesForBranch(int iataBranchId);
    Task<List<ApiOptionDTO>> GetApisForTransactionType(int transactionTypeId);
    /// <summary>
    /// Criteria dropdown options for a booking type.
    /// Flight (1) → {0: Mark Up,    1: Mark Down}
    /// Hotel  (2) → {0: Commission, 1: Platform Fee}
    /// Car    (3) → {0: Mark Up,    1: Mark Down}
    /// </summary>
    Task<List<CriteriaOption>> GetCriteriaForProperty(int transactionTypeId);
}
