using Admin.DTO;

namespace Admin.Services.SupplierFeatures;

/// <summary>
/// Supplier Features admin service.
/// </summary>
public interface ISupplierFeaturesService
{
    /// <summary>Load every supplier-features row.</summary>
    Task<List<SupplierFeaturesItemDTO>> List();

    /// <summary>Single-row read used by the edit-modal prefetch.</summary>
    Task<SupplierFeaturesItemDTO> GetById(int id);

    /// <summary>
    /// Save (insert / update) one feature block.
    /// </summary>
    Task<bool> Save(SupplierFeaturesSaveRequest req, long currentUserId);
}
