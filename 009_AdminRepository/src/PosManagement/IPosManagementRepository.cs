/*
 * Contract for POS entries split by an IP-wise flag: list, fetch, save with the modifying user,
 * delete, and enable or disable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PosManagement;

public interface IPosManagementRepository
{
    Task<List<PosManagementItemDTO>> List(bool isIpWise);
    Task<PosManagementItemDTO?> GetById(int posId);
    Task<int> Save(PosManagementSaveRequest req, string modifiedBy);
    Task<int> Delete(int posId);
    /// <summary>
    /// EnableDisable takes only the IP-wise flag, with no POS id.
    /// </summary>
    Task<int> EnableDisable(bool isIpWise);
}
