/*
 * Declares the users-management contract: dropdown lookups that narrow from company to branch to
 * agency to roles, saving a user, listing staff and B2C users, and toggling whether a user is
 * active.
 */
using Admin.DTO;

namespace Admin.Services.Users;

/// <summary>
/// Behaviour boundary for the Users Management screens.
/// </summary>
public interface IUserDetailsService
{
    /// <summary>Login-role + countries dropdown source.</summary>
    Task<UserAddLookupsDTO> GetBootstrapLookups();

    Task<List<BranchDTO>> BranchesForCompany(int companyId);

    Task<List<AgencyListItemDTO>> AgenciesForBranch(int iataBranchId);

    /// <summary>
    /// Roles registered under an agency.
    /// </summary>
    Task<List<UserRoleOptionDTO>> RolesForAgency(int agencyId);

    /// <summary>
    /// The password arrives in plain text, separately from the DTO.
    /// </summary>
    Task<UserSaveResult> Save(UserDetailsDTO user, string plainTextPassword);

    Task<List<UserListItemDTO>> ListUsers(int iataBranchId, int agencyId, int userId);

    /// <summary>
    /// isRegisteredUser is an int, not a bool.
    /// </summary>
    Task<List<B2CUserListItemDTO>> ListB2CUsers(int agencyId, string nameEmail, int isRegisteredUser);

    /// <summary>
    /// Nullable bool, so callers must handle null as well as true and false.
    /// </summary>
    Task<bool?> ToggleUserActive(int userId);
}
