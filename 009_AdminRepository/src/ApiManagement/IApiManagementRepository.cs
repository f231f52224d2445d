/*
 * Lists API entries filtered by API type, property and HAP; edits them by HAP id; saves; and
 * toggles their status.
 */
using Admin.DTO;

namespace Admin.Repository.ApiManagement;

public interface IApiManagementRepository
{
    Task<List<ApiManagementListItemDTO>> List(int apiTypeId, int propertyId, int hapId);
    /// <summary>
    /// Returns a separate edit DTO, not the list item type.
    /// </summary>
    Task<ApiManagementEditDTO?> GetByHapId(int hapId);

    /// <summary>
    /// Inserts when req.HapId == 0, otherwise updates the row matching (HapId, ApiType, ApiName).
    /// Flight-specific fields are honoured only when ApiType = 200.
    /// </summary>
    Task<int> Save(ApiManagementSaveRequest req);

    /// <summary>Flip active flag. Returns true | false (false = no change / row missing).</summary>
    Task<bool> ToggleStatus(int hapId);
}
