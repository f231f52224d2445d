/*
 * Passes point-of-sale list, fetch, save, delete and enable/disable requests through to the
 * repository. It rejects bad ids or requests before the call and turns the affected-row counts
 * into true/false.
 */
using Admin.DTO;
using Admin.Repository.PosManagement;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PosManagement;

public class PosManagementService : IPosManagementService
{
    private readonly IPosManagementRepository _repository;

    public PosManagementService(IPosManagementRepository repository, ILogger<PosManagementService> logger)
    {
        _repository = repository;
    }

    public async Task<List<PosManagementItemDTO>> List(bool isIpWise)
        => await _repository.List(isIpWise);

    /// <summary>
    /// A non-positive id returns null without querying.
    /// </summary>
    public async Task<PosManagementItemDTO?> GetById(int posId)
        => posId > 0 ? await _repository.GetById(posId) : null;

    public async Task<bool> Save(PosManagementSaveRequest req, long currentUserId, string? modifiedBy)
    {
        if (req is null) return false;
        // A request that is IP-wise and whose IsDefaultHap is not 1 must carry a positive ApiId,
        // or it is refused without saving.
        if (req.IsDefaultHap != 1 && req.IsIpWise && req.ApiId <= 0) return false;

        var affected = await _repository.Save(req, modifiedBy);
        // Success means at least one row was affected, so a save that changes nothing reports
        // false.
        return affected > 0;
    }

    public async Task<bool> Delete(int posId, long currentUserId)
    {
        if (posId <= 0) return false;
        var affected = await _repository.Delete(posId);
        return affected > 0;
    }

    public async Task<bool> EnableDisable(bool isIpWise, long currentUserId)
    {
        var affected = await _repository.EnableDisable(isIpWise);
        return affected > 0;
    }
}
