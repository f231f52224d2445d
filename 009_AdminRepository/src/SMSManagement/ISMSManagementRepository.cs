/*
 * Contract for SMS settings keyed by an int id: list, fetch, save with the creator's name, and
 * delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.SMSManagement;

public interface ISMSManagementRepository
{
    Task<List<SMSSettingItemDTO>> List();
    Task<SMSSettingItemDTO?> GetById(int id);
    Task<int> Save(SMSSettingItemDTO dto, string createdBy);
    Task<int> Delete(int id);
}
