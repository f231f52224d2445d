/*
 * Lists, fetches, saves, toggles and deletes account code settings; Save also takes the acting
 * user's name.
 */
using Admin.DTO;

namespace Admin.Repository.AccountCodeSettings;

public interface IAccountCodeSettingsRepository
{
    Task<List<AccountCodeSettingsRow>> GetAll();
    Task<AccountCodeSettingsRow?> GetById(long id);
    Task<long> Save(SaveAccountCodeSettingsRequest req, string userName);
    /// <summary>
    /// Sets the flag to the given nextValue instead of flipping it.
    /// </summary>
    Task<int> ToggleActive(long id, bool nextValue);
    Task<int> Delete(long id);
}
