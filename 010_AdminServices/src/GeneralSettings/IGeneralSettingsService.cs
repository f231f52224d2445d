/*
 * Contract to read the general settings, with no key or id, and save them from a request.
 */
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Services.GeneralSettings;

public interface IGeneralSettingsService
{
    Task<GeneralSettingsDTO> Get();
    Task<GeneralSettingsSaveResult> Save(GeneralSettingsSaveRequest req);
}
