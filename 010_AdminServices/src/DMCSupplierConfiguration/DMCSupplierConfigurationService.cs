/*
 * Lists, fetches, saves and deletes DMC supplier configurations. It checks that the branch,
 * transaction type and agency ids are positive before saving.
 */
using Admin.DTO;
using Admin.Repository.DMCSupplierConfiguration;

namespace Admin.Services.DMCSupplierConfiguration;

public class DMCSupplierConfigurationService : IDMCSupplierConfigurationService
{
    private readonly IDMCSupplierConfigurationRepository _repository;

    public DMCSupplierConfigurationService(IDMCSupplierConfigurationRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<DMCSupplierConfigurationItemDTO>> List()
        => await _repository.List();

    public async Task<DMCSupplierConfigurationItemDTO?> GetById(int id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<bool> Save(DMCSupplierConfigurationSaveRequest req, long currentUserId)
    {
        if (req is null) return false;
        if (req.IATABranchId <= 0) return false;
        if (req.TransactionTypeId <= 0) return false;
        if (req.DMCAgencyId <= 0) return false;

        var result = await _repository.Save(req);
        // Unlike the other services, any result of zero or more counts as success, so only a
        // negative repository result reports failure.
        return result >= 0;
    }

    public async Task<bool> Delete(int id, long currentUserId)
    {
        if (id <= 0) return false;
        // Delete returns the repository's boolean directly.
        return await _repository.Delete(id);
    }
}
