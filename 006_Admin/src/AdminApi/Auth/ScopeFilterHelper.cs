using Admin.DTO;

namespace AdminApi.Auth;

// Derives branch/agency/creator/currency list filters from the current user.
//
// Semantics:
//   - Unrestricted user (type 0 OR no View-own perm): nothing applied
//       → empty/null returned meaning "no scoping".
//   - A. HasPermission("View Own Agency"): filter to user.AgencyIds
//       B. HasPermission("View Own Branch"): filter to user.IATABranchId
public class ScopeFilterHelper : IScopeFilterHelper
{
    private readonly ICurrentUserAccessor _accessor;
    private readonly ICurrentUserScope _scope;
    private readonly IPermissionChecker _perms;

    public ScopeFilterHelper(ICurrentUserAccessor accessor, ICurrentUserScope scope, IPermissionChecker perms)
    {
        _accessor = accessor;
        _scope = scope;
        _perms = perms;
    }

    public int GetBranchFilter()
    {
        if (_scope.HasUnrestrictedAccess) return 0;
        if (!_perms.Has("View Own Branch")) return 0;
        return _accessor.Current()?.IATABranchId ?? 0;
    }

    public IReadOnlyList<int> GetAgencyFilter()
    {
        if (_scope.HasUnrestrictedAccess) return Array.Empty<int>();
        if (!_perms.Has("View Own Agency")) return Array.Empty<int>();
        var user = _accessor.Current();
        if (user == null) return Array.Empty<int>();
        if (user.AgencyId.Count > 0) return user.AgencyId.ToArray();
        return Array.Empty<int>();
    }

    public int? GetContractCreatorFilter()
    {
        if (_scope.HasUnrestrictedAccess) return null;
        if (!_perms.Has("ViewOwnContract")) return null;
        var userId = _accessor.Current()?.UserId ?? 0;
        return userId > 0 ? userId : null;
    }

    public string? GetCurrencyFilter()
    {
        if (_scope.HasUnrestrictedAccess) return null;
        if (!_perms.Has("View All Branches Based On Iata Currency")) return null;
        var cur = _accessor.Current()?.BaseCurrency;
        return string.IsNullOrWhiteSpace(cur) ? null : cur;
    }
}
