/*
 * Lists corporate users with optional filters, lists corporates, adds a corporate by id string,
 * and sets a user's active state.
 */
using Admin.DTO;

namespace Admin.Repository.CorporateUsers;

public interface ICorporateUsersRepository
{
    /// <summary>Lists corporate-user rows. Pass null corporateId or userId = 0 to skip that filter.</summary>
    Task<List<CorporateUserListItemDTO>> ListUsers(string corporateId, int? userId);
    Task<List<CorporateOptionDTO>> ListCorporates();
    /// <summary>
    /// Takes only the corporate id string.
    /// </summary>
    Task<int> SaveCorporate(string corporateId);

    /// <summary>Returns true when a row was updated.</summary>
    Task<bool> ToggleUser(int userId, bool nextIsActive);
}
