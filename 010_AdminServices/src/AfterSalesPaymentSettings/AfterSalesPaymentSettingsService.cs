/*
 * Lists, fetches, validates and saves or deletes after-sales payment rules through the repository.
 * Writes return true only when rows are affected.
 */
using Admin.DTO;
using Admin.Repository.AfterSalesPaymentSettings;

namespace Admin.Services.AfterSalesPaymentSettings;

public class AfterSalesPaymentSettingsService : IAfterSalesPaymentSettingsService
{
    private readonly IAfterSalesPaymentSettingsRepository _repo;

    public AfterSalesPaymentSettingsService(IAfterSalesPaymentSettingsRepository repository)
        => _repo = repository;

    public async Task<List<AfterSalesPaymentSettingsDTO>> List(int apiId, int agencyId)
        => await _repo.List(apiId, agencyId);

    /// <summary>
    /// Unlike Delete, this passes the id through without a range check.
    /// </summary>
    public async Task<AfterSalesPaymentSettingsDTO?> GetById(long id)
        => await _repo.GetById(id);

    public async Task<bool> Save(AfterSalesPaymentSettingsSaveRequest req, long currentUserId)
    {
        if (req == null) return false;
        // Branch, agency and API must all be positive.
        if (req.IATABranchId <= 0 || req.AgencyId <= 0 || req.APIId <= 0) return false;
        // Only sales types 1 and 2 are accepted. For example, 0 or 3 returns false.
        if (req.SalesType is not (1 or 2))
            return false;

        var affected = await _repo.Save(req);
        return affected > 0;
    }

    public async Task<bool> Delete(long id, long currentUserId)
    {
        if (id <= 0) return false;
        var affected = await _repo.Delete(id);
        return affected > 0;
    }
}
