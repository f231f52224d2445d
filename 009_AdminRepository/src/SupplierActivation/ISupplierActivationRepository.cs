/*
 * Reads sales channels, suppliers and saved channel configuration for a property type and branch,
 * then saves that configuration back from mapping rows.
 */
using Admin.DTO;

namespace Admin.Repository.SupplierActivation;

public interface ISupplierActivationRepository
{
    Task<List<SalesChannelDTO>> GetSalesChannels();

    Task<List<SupplierProductOption>> GetSuppliers(int transactionTypeId, int branchId);

    Task<List<SupplierChannelConfigEntry>> GetConfigDetails(int propertyType, int branchId);

    /// <summary>
    /// Receives the rows as a sequence, keyed by the same property type and branch that
    /// GetConfigDetails reads.
    /// </summary>
    Task<int> SaveConfig(int propertyType, int branchId, IEnumerable<SupplierChannelMappingRow> activeRows);
}
