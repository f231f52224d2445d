/*
 * Declares the supplier-activation screen contract: sales-channel options, a grid loaded per
 * property type and branch, and a save of row inputs for that same pair.
 */
using Admin.DTO;

namespace Admin.Services.SupplierActivation;

public interface ISupplierActivationService
{
    Task<List<SalesChannelDTO>> GetSalesChannels();
    Task<SupplierActivationGrid> LoadGrid(int propertyType, int branchId);
    /// <summary>Persists the supplier mappings in <paramref name="rows"/> for the given branch.</summary>
    Task<int> Save(int propertyType, int branchId, IEnumerable<SupplierActivationRowInput> rows);
}
