/*
 * Declares WhatsApp settings list, read, save, toggle and delete, with each write tagged by the
 * user's id.
 */
using Admin.DTO;

namespace Admin.Services.WhatsappSettings;

public interface IWhatsappSettingsService
{
    Task<List<WhatsappSettingsDTO>>   List();
    Task<WhatsappSettingsDTO>         GetById(long id);
    Task<bool>                        Save(WhatsappSettingsSaveRequest req, long currentUserId);
    Task<bool>                        Toggle(long id, long currentUserId);
    /// <summary>
    /// All writes return only a bool.
    /// </summary>
    Task<bool>                        Delete(long id, long currentUserId);
}
