/*
 * Feeds the dashboard with booking-status counts and booking grids, plus a quick booking search.
 * Access-scope flags and user identity are passed into the count query.
 */
using Admin.DTO;

namespace Admin.Repository.Dashboard;

public interface IDashboardRepository
{
    /// <summary>Aggregated booking-status tile data for the dashboard.</summary>
    Task<DashboardTransactionCountsDTO> GetTransactionCounts(
        int iataBranchId, int agencyId, int transactionTypeId,
        string? userName, int userId,
        bool accessOwnBranch, bool accessOwnAgency, bool accessOwnData, bool corporateUser);

    /// <summary>Quick search by voucher ref or booking ref / TID; <paramref name="agencyList"/> is comma-separated agency IDs (or empty).</summary>
    Task<List<BookingRetrieveDTO>> SearchBookings(string bookedDetail, string? agencyList);

    /// <summary>Lists bookings by transaction type/status filters for the dashboard grid.</summary>
    Task<List<BookingRetrieveDTO>> ListByTransactionType(
        int iataBranchId, int agencyId, int transactionType, int transactionStatus,
        int initialLoadDays, string? agencyList);
}
