/*
 * Lists messaging settings, fetches one by id, saves and deletes, and sets a setting's toggle to
 * the value the caller passes in nextValue.
 */
using Admin.DTO;

namespace Admin.Repository.WhatsappSettings;

public interface IWhatsappSettingsRepository
{
    Task<List<WhatsappSettingsDTO>> List();
    Task<WhatsappSettingsDTO> GetById(long id);
    Task<int> Save(WhatsappSettingsSaveRequest req);
    Task<int> Toggle(long id, bool nextValue);
    Task<int> Delete(long id);
}
