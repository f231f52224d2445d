/*
 * Reads sales channels and the saved supplier mappings for a property type and branch, and writes
 * mappings back from one request, reporting a bool.
 */
using Admin.DTO;

namespace Admin.Repository.SupplierConfiguration;

public interface ISupplierConfigurationRepository
{
    Task<List<SalesChannelDTO>> GetSalesChannels();

    Task<List<SupplierConfigurationRowDTO>> GetSavedMappings(int propertyType, int branchId);

    Task<bool> SaveMappings(SupplierConfigurationSaveRequest req);
}
