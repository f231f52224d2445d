using Admin.DTO;

namespace Admin.Services.CorporateUsers;

/// <summary>
/// Corporate Users management — agents who belong to Corporate (parallel
/// distribution path). Edits user info (via UserV2Service), enables /
/// disables / approves corporate account and applies corporate discount.
///
/// Routes covered:
///   - POST api/admin/v12/CorporateUsers/ListUsers
///   - POST api/admin/v12/CorporateUsers/ListCorporates
///   - POST api/admin/v12/CorporateUsers/SaveCorporate
///   - POST api/admin/v12/CorporateUsers/ToggleUser
/// </summary>
public interface ICorporateUsersService
{
    /// <summary>
    /// List corporate users. Optional CorporateId / UserId filters; both
    /// 0 returns all. Status decoded from corporate_status + Enabled
    /// columns on the row (mirrors v9 / v12 CorporateListing).
    /// </summary>
    Task<List<CorporateUserListItemDTO>> ListUsers(string? corporateId, int? userId);

    /// <summary>
    /// Roll-up Corporate list — the first corporate user per CorporateId
    /// (CROSS APPLY equivalent of the legacy tokenlist CTE). Powers the
    /// CorporateName / CorporateStatus / Session dropdowns.
    /// </summary>
    Task<List<CorporateOptionDTO>> ListCorporates();

    /// <summary>
    /// Save corporate-level fields (Approval / Discount). SP edit writes
    /// only corporate_* columns on M_Users; CreateCorporate is not used
    /// here because corporate creation happens at user registration in v9.
    /// </summary>
    Task<CorporateSaveResult> SaveCorporate(CorporateSaveRequest req);

    /// <summary>
    /// Toggle Enabled between 1 and 0. SP returns rowCount=1 on success.
    /// </summary>
    Task<CorporateSaveResult> ToggleUser(int userId);
}
