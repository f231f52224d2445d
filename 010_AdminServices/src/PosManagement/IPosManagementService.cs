/*
 * Contract for POS entries. Both listing and enable/disable depend on the IP-wise flag.
 */
using Admin.DTO;

namespace Admin.Services.PosManagement;

public interface IPosManagementService
{
    Task<List<PosManagementItemDTO>> List(bool isIpWise);
    Task<PosManagementItemDTO?> GetById(int posId);
    /// <summary>
    /// Save takes the modifier's name as well as the user id.
    /// </summary>
    Task<bool> Save(PosManagementSaveRequest req, long currentUserId, string modifiedBy);
    Task<bool> Delete(int posId, long currentUserId);
    Task<bool> EnableDisable(bool isIpWise, long currentUserId);
}
