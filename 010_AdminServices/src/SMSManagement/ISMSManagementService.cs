/*
 * Contract for SMS settings keyed by int id. Save takes the item DTO directly rather than a
 * separate request type.
 */
using Admin.DTO;

namespace Admin.Services.SMSManagement;

public interface ISMSManagementService
{
    Task<List<SMSSettingItemDTO>> List();
    Task<SMSSettingItemDTO?> GetById(int id);
    Task<bool> Save(SMSSettingItemDTO dto, long currentUserId);
    Task<bool> Delete(int id, long currentUserId);
}
