using Admin.DTO;

namespace Admin.Services.SupplierAirPortManagement;

/// <summary>
/// Supplier-Wise Airport service.
/// </summary>
public interface ISupplierAirPortManagementService
{
    /// <summary>Load every supplier-airport row.</summary>
    Task<List<SupplierAirPortItemDTO>> List();

    /// <summary>Single-row read used by the edit-modal prefetch.</summary>
    Task<SupplierAirPortItemDTO> GetById(long id);

    /// <summary>
    /// Save one row.
    /// </summary>
    Task<bool> Save(SupplierAirPortSaveRequest req, long currentUserId);

    /// <summary>
    /// Delete a row.
    /// </summary>
    Task<bool> Delete(long id, long currentUserId);
}
