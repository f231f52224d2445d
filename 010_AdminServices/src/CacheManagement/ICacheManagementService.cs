/*
 * Manages cache exclusion rows with list, fetch, save and toggle calls by id. A synchronous call
 * flushes every cached response. Writes take the acting user's id.
 */
using Admin.DTO;

namespace Admin.Services.CacheManagement;

/// <summary>
/// Manages which API definitions are excluded from the response cache.
/// Each row names an API class / method partial (e.g. "Trip.GightCore.Api.TripApi.V12Controllers")
/// and can be toggled on/off independently. The cache invalidation SP fires every
/// time a row is saved or toggled.
/// </summary>
public interface ICacheManagementService
{
    Task<List<CacheManagementDTO>> List();
    Task<CacheManagementDTO?> GetById(long cacheManagementId);
    Task<bool> Save(CacheManagementDTO dto, long currentUserId);
    /// <summary>
    /// Returns only a bool, so the caller learns nothing about the row's new state.
    /// </summary>
    Task<bool> ToggleActive(long cacheManagementId, long currentUserId);
    /// <summary>Flushes every cached response — only use when the whole API result set needs to be invalidated.</summary>
    bool ClearAllCache(long currentUserId);
}
