/*
 * Declares read, save, toggle and delete operations for account code settings rows. Only Save
 * takes the caller's user name, IATA branch and super-admin flag, and it returns a result object
 * rather than a bool.
 */
using Admin.DTO;
using System.Threading.Tasks;

namespace Admin.Services.AccountCodeSettings
{
    /// <summary>
    /// Orchestrates Account Code Settings CRUD between the controller and the repository.
    /// </summary>
    public interface IAccountCodeSettingsService
    {
        Task<List<AccountCodeSettingsRow>> GetAll();
        Task<AccountCodeSettingsRow> GetById(long id);
        Task<AccountCodeSaveResult> Save(SaveAccountCodeSettingsRequest req, string userName, int? userIataBranchId, bool isSuperAdmin);
        Task<bool> ToggleActive(long id);
        Task<bool> Delete(long id);
    }
}
