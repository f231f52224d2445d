/*
 * Declares reads of sales channels and of saved mappings for a property-type and branch pair, and
 * a save under the acting user's id.
 */
using Admin.DTO;

namespace Admin.Services.SupplierConfiguration;

/// <summary>
/// Per-branch supplier mapping service.
///
/// Returns the list of sales channels for the branch combo and the saved
/// mapping rows for a (PropertyType, BranchId) pair.
/// </summary>
public interface ISupplierConfigurationService
{
    Task<List<SalesChannelDTO>> GetSalesChannels();
    Task<List<SupplierConfigurationRowDTO>> GetSavedMappings(int propertyType, int branchId);
    /// <summary>
    /// Returns only a bool, so no failure detail reaches the caller.
    /// </summary>
    Task<bool> Save(SupplierConfigurationSaveRequest req, long currentUserId);
}
