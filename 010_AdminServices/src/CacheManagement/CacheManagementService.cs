/*
 * Manages cache configuration records, each a header plus L1 and L2 lists of per-supplier
 * timeouts. Save writes the header first and uses the returned id to write both supplier lists, L1
 * then L2. ToggleActive flips the active flag and saves the header only. ClearAllCache only logs
 * and reports true.
 */
using Admin.DTO;
using Admin.Repository.CacheManagement;
using Microsoft.Extensions.Logging;

namespace Admin.Services.CacheManagement;

public class CacheManagementService : ICacheManagementService
{
    private readonly ICacheManagementRepository _repository;
    private readonly ILogger<CacheManagementService> _logger;

    public CacheManagementService(ICacheManagementRepository repository, ILogger<CacheManagementService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<List<CacheManagementDTO>> List()
        => await _repository.List();

    public async Task<CacheManagementDTO?> GetById(long cacheManagementId)
        => await _repository.GetById(cacheManagementId);

    public async Task<bool> Save(CacheManagementDTO dto, long currentUserId)
    {
        if (dto is null) return false;

        // A new record (id 0) is always saved as active, whatever the caller sent.
        if (dto.CacheManagementId == 0)
            dto.IsActive = true;

        // A positive user id replaces CreatedBy with its string form; otherwise the incoming value
        // is kept. CreatedOn is only filled when missing.
        dto.CreatedBy = currentUserId > 0 ? currentUserId.ToString() : dto.CreatedBy;
        dto.CreatedOn = dto.CreatedOn ?? DateTime.Now;

        // Save treats the return as the saved record's id, while ToggleActive treats the same call
        // with true as an affected count. The supplier lists are skipped entirely if this is not
        // positive.
        var savedId = await _repository.SaveHeader(dto, false);
        if (savedId <= 0) return false;

        await WriteSupplierList(savedId, dto.L1CacheSuppliers, dto.IsL1CacheEnabled, isL1: true);
        await WriteSupplierList(savedId, dto.L2CacheSuppliers, dto.IsL2CacheEnabled, isL1: false);

        return true;
    }

    public async Task<bool> ToggleActive(long cacheManagementId, long currentUserId)
    {
        var existing = await _repository.GetById(cacheManagementId);
        if (existing is null) return false;

        // Only the header is saved with true here; the supplier timeout lists are left as they
        // are.
        existing.IsActive = !existing.IsActive;
        var affected = await _repository.SaveHeader(existing, true);
        return affected > 0;
    }

    public bool ClearAllCache(long currentUserId)
    {
        _logger.LogInformation("ClearAllCache invoked — currently a no-op until a real cache hook is wired in.");
        return true;
    }

    /// <summary>
    /// Passes isFirst true only for the first item of each list. When the level is disabled or has
    /// no items, it still writes one row with SupplierId 0 and CacheTimeOut 0, with isFirst true.
    /// </summary>
    private async Task WriteSupplierList(long savedId, List<CacheSupplierTimeoutDTO>? items, bool enabled, bool isL1)
    {
        if (enabled && items is { Count: > 0 })
        {
            var isFirst = true;
            foreach (var item in items)
            {
                item.CacheManagementId = (int)savedId;
                await _repository.InsertSupplierTimeout(item, isFirst, isL1);
                isFirst = false;
            }
        }
        else
        {
            await _repository.InsertSupplierTimeout(new CacheSupplierTimeoutDTO
            {
                CacheManagementId = (int)savedId,
                SupplierId = 0,
                CacheTimeOut = 0
            }, isFirst: true, isL1: isL1);
        }
    }
}
