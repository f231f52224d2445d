/*
 * Reads supplier feature items, either as a list filtered by feature id or as a single item, and
 * saves one from a request, returning an int.
 */
using Admin.DTO;

namespace Admin.Repository.SupplierFeatures;

public interface ISupplierFeaturesRepository
{
    Task<List<SupplierFeaturesItemDTO>> GetList(int supplierFeatureId);
    Task<SupplierFeaturesItemDTO> GetById(int supplierFeatureId);
    Task<int> Save(SupplierFeaturesSaveRequest req);
}
