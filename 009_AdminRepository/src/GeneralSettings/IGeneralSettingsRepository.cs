/*
 * Loads and saves the general settings record; Get takes no key.
 */
namespace Admin.Repository.GeneralSettings;
public interface IGeneralSettingsRepository
{
    Task<Admin.DTO.GeneralSettingsDTO?> Get();
    Task<bool> Save(Admin.DTO.GeneralSettingsSaveRequest req);
}
