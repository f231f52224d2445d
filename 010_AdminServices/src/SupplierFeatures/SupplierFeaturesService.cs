/*
 * Checks that a save request names a positive TransactionTypeId and APIId, then forwards lists,
 * lookups and saves to the repository; GetById returns null for non-positive ids.
 */
using Admin.DTO;
using Admin.Repository.SupplierFeatures;

namespace Admin.Services.SupplierFeatures;

/// <summary>
/// Business-logic layer over <see cref="ISupplierFeaturesRepository"/>. Holds
/// the minimum save validation: require a booking type and a supplier.
/// </summary>
public class SupplierFeaturesService : ISupplierFeaturesService
{
    private ISupplierFeaturesRepository _repository;

    public SupplierFeaturesService(ISupplierFeaturesRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<SupplierFeaturesItemDTO>> List()
        => await _repository.GetList(0);

    public async Task<SupplierFeaturesItemDTO?> GetById(int id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<bool> Save(SupplierFeaturesSaveRequest req, long currentUserId)
    {
        if (req == null) return false;
        if (req.TransactionTypeId <= 0 || req.APIId <= 0)
            return false;
        // A repository status of zero counts as success here, and only negative values fail.
        return await _repository.Save(req) >= 0;
    }
}
