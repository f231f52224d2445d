namespace AdminApi.Auth;

// Booking-entity visibility: unrestricted users see everything, others see rows
// in a branch or agency they can access.
public static class BookingAccess
{
    public static bool CanSee(ICurrentUserScope scope, int branchId, int agencyId)
    {
        if (scope.HasUnrestrictedAccess) return true;
        if (branchId > 0 && scope.CanAccessBranch(branchId)) return true;
        if (agencyId > 0 && scope.CanAccessAgency(agencyId)) return true;
        return false;
    }
}
