using Admin.DataTypes.DataKinds;
using Admin.DTO;

namespace AdminApi.Auth;

// User access scope:
//   CustomerType 0                        → unrestricted
//   View Own Branch / View Own Agency     → scoped access
//   else                                  → unrestricted
//   BypassNavFilter()                     → CustomerType 0
public class CurrentUserScope : ICurrentUserScope
{
    private static readonly HashSet<int> UnrestrictedCustomerTypes = new() { (int)CustomerType.SuperAdmin };
    private static readonly HashSet<int> NavBypassCustomerTypes    = new() { (int)CustomerType.SuperAdmin };

    private readonly ICurrentUserAccessor _accessor;
    private readonly IPermissionChecker _perms;

    public CurrentUserScope(ICurrentUserAccessor accessor, IPermissionChecker perms)
    {
        _accessor = accessor;
        _perms = perms;
    }

    public bool HasUnrestrictedAccess
    {
        get
        {
            var user = _accessor.Current();
            if (user == null) return false;
            if (user.CustomerType.Any(t => UnrestrictedCustomerTypes.Contains(t))) return true;
            return !_perms.Has("View Own Branch") && !_perms.Has("View Own Agency");
        }
    }

    public bool BypassNavFilter
    {
        get
        {
            var user = _accessor.Current();
            if (user == null) return false;
            return user.CustomerType.Any(t => NavBypassCustomerTypes.Contains(t));
        }
    }

    public bool CanAccessBranch(int branchId)
    {
        if (HasUnrestrictedAccess) return true;
        if (branchId <= 0) return false;
        var user = _accessor.Current();
        return user != null && user.IATABranchId == branchId;
    }

    public bool CanAccessAgency(int agencyId, int branchId = 0)
    {
        if (HasUnrestrictedAccess) return true;
        if (agencyId <= 0) return false;
        var user = _accessor.Current();
        if (user == null) return false;
        if (branchId > 0 && user.IATABranchId != branchId) return false;
        return user.AgencyId.Contains(agencyId);
    }
}
