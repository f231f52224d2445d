/*
 * Contract for pay-later settings and credentials. Both share PayLaterItemDTO and a single GetById
 * and Delete keyed by int id. Additional settings and auto-ticket days are read and saved
 * separately.
 */
using Admin.DTO;

namespace Admin.Services.PayLater;

public interface IPayLaterService
{
    // Pay Later Settings
    Task<List<PayLaterItemDTO>> ListSettings();
    // Pay Later Credentials
    Task<List<PayLaterItemDTO>> ListCredentials();
    Task<PayLaterItemDTO?>      GetById(int id);
    Task<bool> SaveSettings(PayLaterSettingsSaveRequest req, long currentUserId);
    Task<bool> SaveCredentials(PayLaterCredentialSaveRequest req, long currentUserId);
    /// <summary>
    /// Settings and credentials each have their own toggle, even though they share the same item
    /// type and id space in GetById.
    /// </summary>
    Task<bool> ToggleSettings(int id, long currentUserId);
    Task<bool> ToggleCredential(int id, long currentUserId);
    Task<bool> Delete(int id, long currentUserId);
    // Additional Settings
    Task<PayLaterAdditionalSettingsDTO> GetAdditional();
    Task<bool> SaveAdditional(PayLaterAdditionalSettingsDTO dto, long currentUserId);
    /// <summary>
    /// Auto-ticket days are read and written as a bare int, outside the additional settings DTO.
    /// </summary>
    Task<int> GetAutoTicketDays();
    Task<bool> SaveAutoTicketDays(int days, long currentUserId);
}
