/*
 * Passes supplier-to-sales-channel mapping reads through to the repository and checks a save
 * request before forwarding it. The channel list is filtered after the repository read. Save
 * rejects a null body or a non-positive PropertyType or BranchId without calling the repository.
 */
using Admin.DTO;
using Admin.Repository.SupplierConfiguration;

namespace Admin.Services.SupplierConfiguration;

/// <summary>
/// Business-logic layer over <see cref="ISupplierConfigurationRepository"/>.
/// Drops sales channel ID 4 from the channel matrix, and validates the
/// request before delegating the save to the repository.
/// </summary>
public class SupplierConfigurationService : ISupplierConfigurationService
{
    private ISupplierConfigurationRepository _repository;

    public SupplierConfigurationService(ISupplierConfigurationRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<SalesChannelDTO>> GetSalesChannels()
    {
        List<SalesChannelDTO> channels = await _repository.GetSalesChannels();
        // The filter applies only to this method's result, and GetSavedMappings returns rows
        // unfiltered.
        return channels.Where(c => c.SalesChanelID != 4).ToList();
    }

    public async Task<List<SupplierConfigurationRowDTO>> GetSavedMappings(int propertyType, int branchId)
        => await _repository.GetSavedMappings(propertyType, branchId);

    public async Task<bool> Save(SupplierConfigurationSaveRequest req, long currentUserId)
    {
        if (req == null) return false;
        if (req.PropertyType <= 0 || req.BranchId <= 0)
            return false;
        return await _repository.SaveMappings(req);
    }
}
