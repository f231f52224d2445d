/*
 * Handles supplier API records keyed by HAP id. It offers a filtered list, a fetch, a save
 * returning an int, and a status toggle; writes carry the acting user's id.
 */
using Admin.DTO;

namespace Admin.Services.ApiManagement;

/// <summary>
/// API Management — v12 Configurations v9 api-management.php.
/// </summary>
public interface IApiManagementService
{
    /// <summary>
    /// List APIs. Pass apiTypeId=0 for all API types (v9 default).
    /// </summary>
    Task<List<ApiManagementListItemDTO>> List(int apiTypeId, int propertyId, int hapId);

    Task<ApiManagementEditDTO?> GetByHapId(int hapId);

    Task<int> Save(ApiManagementSaveRequest req, long currentUserId);

    Task<bool> ToggleStatus(int hapId, long currentUserId);
}
