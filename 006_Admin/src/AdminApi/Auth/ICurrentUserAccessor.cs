using Admin.DTO;

namespace AdminApi.Auth;

// Null when there is no authenticated user; callers should treat that as "deny".
public interface ICurrentUserAccessor
{
    UserDTO? Current();
}

// Agency/branch filtering decisions for the current user.
public interface ICurrentUserScope
{
    bool HasUnrestrictedAccess { get; }
    bool BypassNavFilter { get; }
    bool CanAccessBranch(int branchId);
    bool CanAccessAgency(int agencyId, int branchId = 0);
}

// Permission checks by name, resolved against the user's permission ids.
public interface IPermissionChecker
{
    bool Has(string permissionName);
    bool HasAny(params string[] permissionNames);
    bool HasAll(params string[] permissionNames);
    IReadOnlySet<int> CurrentPermissionIds { get; }
}

// Derives {branchIds, agencyIds, userId, currency} filters from user scope +
// permission.
public interface IScopeFilterHelper
{
    int GetBranchFilter();
    IReadOnlyList<int> GetAgencyFilter();
    int? GetContractCreatorFilter();   // "View Own" perm pattern
    string? GetCurrencyFilter();
}
