using Admin.Repository.Permissions;

namespace AdminApi.Auth;

// Permission check resolves name -> Id via the catalog, then reads the
// Id off the user's precomputed PermissionIds. PermissionIds is populated at
// login, so the set is cached per-checker (i.e. per-request when scoped)
// instead of re-materialising a HashSet on every Has call.
public class PermissionChecker : IPermissionChecker
{
    private readonly ICurrentUserAccessor _accessor;
    private readonly IPermissionCatalog _catalog;
    private HashSet<int>? _cached;

    public PermissionChecker(ICurrentUserAccessor accessor, IPermissionCatalog catalog)
    {
        _accessor = accessor;
        _catalog = catalog;
    }

    private HashSet<int> Ids => _cached ??=
        _accessor.Current()?.PermissionIds is { } ids
            ? new HashSet<int>(ids)
            : new HashSet<int>();

    public bool Has(string permissionName)
    {
        var id = _catalog.IdFor(permissionName);
        return id.HasValue && Ids.Contains(id.Value);
    }

    public bool HasAny(params string[] permissionNames)
    {
        foreach (var name in permissionNames)
            if (Has(name)) return true;
        return false;
    }

    public bool HasAll(params string[] permissionNames)
    {
        foreach (var name in permissionNames)
            if (!Has(name)) return false;
        return true;
    }

    public IReadOnlySet<int> CurrentPermissionIds => Ids;
}
