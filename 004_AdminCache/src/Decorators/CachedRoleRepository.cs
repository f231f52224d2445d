/*
 * Each role and permission read gets its own cache entry, and every entry carries tag:role:v1. The
 * durations differ: role lists use Lookups, a single role uses Detail, and the permission tree
 * uses Stable. Writes run against storage first and clear the tag only on a positive row count.
 * The name-existence check skips the cache.
 */
using Admin.DTO;
using Admin.Repository.Role;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cached wrapper around <see cref="IRoleRepository"/> for the role-management
/// surface (all/by-id/by-customer-type/by-agency-type role lists and the
/// permission tree). Invalidation = wholesale flush of the role tag on any
/// successful write (create/edit/delete role, permission assignment).
/// </summary>
internal sealed class CachedRoleRepository : IRoleRepository
{
    private readonly IRoleRepository _inner;
    private readonly HybridCache _cache;

    public CachedRoleRepository(IRoleRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

    public async Task<List<RoleDetailsDTO>> GetAllRoles(int? id = null)
    {
        // The optional id goes both into the key builder and to the inner call, so the cached list
        // matches exactly what the repository returned for that argument.
        return await _cache.GetOrCreateAsync(
            CacheKeys.RoleAll(id),
            async _ => await _inner.GetAllRoles(id),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:role:v1" });
    }

    public async Task<RoleDetailsDTO> GetRoleById(int id)
    {
        // This uses the Detail duration. Any role write clears the entry, not only an edit to this
        // id, because invalidation is by tag.
        return await _cache.GetOrCreateAsync(
            CacheKeys.RoleById(id),
            async _ => await _inner.GetRoleById(id),
            options: CacheDurations.Detail,
            tags: new[] { "tag:role:v1" });
    }

    public async Task<List<PermissionItemDTO>> GetAllPermissions(int? id = null, int? parentId = null)
    {
        // This uses the longer Stable duration but still shares the role tag. UpdatePermissions,
        // or any role create, edit or delete, therefore drops every cached permission tree.
        return await _cache.GetOrCreateAsync(
            CacheKeys.RolePermissions(id, parentId),
            async _ => await _inner.GetAllPermissions(id, parentId),
            options: CacheDurations.Stable,
            tags: new[] { "tag:role:v1" });
    }

    public async Task<List<RoleDetailsDTO>> GetGalvazoAccessibleRolesByCustomerTypeId(int? customerTypeId)
    {
        // A null customerTypeId is forwarded unchanged to both the key builder and the repository.
        return await _cache.GetOrCreateAsync(
            CacheKeys.RoleByCustomerType(customerTypeId),
            async _ => await _inner.GetGalvazoAccessibleRolesByCustomerTypeId(customerTypeId),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:role:v1" });
    }

    public async Task<List<RoleDetailsDTO>> GetGalvazoRolesByAgencyType(int? agencyType)
    {
        // A null agencyType follows the same path as the customer-type lookup. The result lives
        // until Lookups expiry or the next role-tag flush.
        return await _cache.GetOrCreateAsync(
            CacheKeys.RoleByAgencyType(agencyType),
            async _ => await _inner.GetGalvazoRolesByAgencyType(agencyType),
            options: CacheDurations.Lookups,
            tags: new[] { "tag:role:v1" });
    }

    public async Task<int> SaveRole(RoleDetailsDTO role)
    {
        var rows = await _inner.SaveRole(role);
        // Zero rows skips the flush. On success, every cached role list is rebuilt on its next
        // read, so the new role appears in all of them.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<int> UpdateRole(RoleDetailsDTO role)
    {
        var rows = await _inner.UpdateRole(role);
        // The tag flush also drops the single-role entry for this id, which would otherwise keep
        // serving the old details until Detail expiry.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<int> DeleteRole(int id)
    {
        var rows = await _inner.DeleteRole(id);
        // A positive count clears all role entries, so the deleted role drops out of every cached
        // list at once.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<int> UpdatePermissions(int roleId, string permissions)
    {
        var rows = await _inner.UpdatePermissions(roleId, permissions);
        // Clearing the tag also clears every permission tree and every role entry together.
        if (rows > 0) await InvalidateAll();
        return rows;
    }

    public async Task<bool> RoleNameExists(string name, int? excludeId = null)
    {
        // This always reads storage. A role name saved moments ago is therefore seen here before
        // any cached list is rebuilt.
        return await _inner.RoleNameExists(name, excludeId);
    }

    private async Task InvalidateAll()
    {
        await _cache.RemoveByTagAsync("tag:role:v1");
    }
}
