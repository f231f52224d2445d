/*
 * Serves the admin landing page: the current user's profile, per-type booking counts, free-text
 * booking search and booking lists by type and status. Search and status lists are narrowed
 * through IScopeFilterHelper's agency and branch filters. The counts use the branch and first
 * agency taken directly from the current user. Blank or malformed inputs return an empty success
 * list without calling the repository.
 */
using AdminApi.Auth;
using AdminApi.Filters;
using Admin.Models.Common;
using Admin.Models.Requests.Dashboard;
using Admin.Models.Responses.Auth;
using Admin.Models.Responses.Dashboard;
using Admin.Repository.Dashboard;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Dashboard;

// Landing-page summary, transaction counts and booking search/list endpoints.
[ApiController]
[Route("api/dashboard")]
[Authorize]
[RequireCurrentUser]
public class DashboardController : ControllerBase
{
    private readonly ICurrentUserAccessor _current;
    private readonly IDashboardRepository _repository;
    private readonly IScopeFilterHelper _scopeFilter;

    public DashboardController(ICurrentUserAccessor current, IDashboardRepository repository, IScopeFilterHelper scopeFilter)
    {
        _current = current;
        _repository = repository;
        _scopeFilter = scopeFilter;
    }

    [HttpPost("summary")]
    public ActionResult<ApiResponse<DashboardSummaryResponse>> Summary()
    {
        var user = _current.Current();
        // The summary carries only the user profile mapped by AdminUserResponse.From, and no
        // repository call is made.
        var payload = new DashboardSummaryResponse { User = AdminUserResponse.From(user) };
        return Ok(Envelope.Ok(payload));
    }

    /// <summary>
    /// Counts of bookings per transaction type for the current user's branch and agency.
    /// </summary>
    [HttpPost("transactioncounts")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.DashboardTransactionCountsDTO>>> TransactionCounts(
        [FromBody] TransactionCountsRequest body)
    {
        var user = _current.Current();
        // Only the user's first agency is sent, or 0 when there is none, and a missing body sends
        // transaction type id 0.
        var result = await _repository.GetTransactionCounts(
            user.IATABranchId,
            user.AgencyId?.FirstOrDefault() ?? 0,
            body?.TransactionTypeId ?? 0,
            user.UserName,
            user.UserId,
            false,
            false,
            false,
            false);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("bookings/search")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>>> SearchBookings(
        [FromBody] BookingsSearchRequest body)
    {
        var searchString = body?.Q;
        if (string.IsNullOrWhiteSpace(searchString))
            return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>(Array.Empty<Admin.DTO.BookingRetrieveDTO>()));
        // The agencies in scope are passed as one comma-joined string; for example, [12, 40]
        // becomes "12,40".
        var result = await _repository.SearchBookings(searchString.Trim(), string.Join(",", _scopeFilter.GetAgencyFilter()));
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>(result));
    }

    /// <summary>
    /// Bookings filtered by status + transaction type-id. tranTyp is the
    /// <c>{BookingTypeId}_{StatusId}</c> compound.
    /// </summary>
    [HttpPost("bookings/bystatus")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>>> ListByStatus(
        [FromBody] BookingsByStatusRequest body)
    {
        var tranTyp = body?.TransTyp;
        var days = body?.InitialLoadDays ?? 0;
        // tranTyp = "{TransactionTypeId}_{StatusId}"
        if (string.IsNullOrWhiteSpace(tranTyp) || !tranTyp.Contains('_'))
            return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>(Array.Empty<Admin.DTO.BookingRetrieveDTO>()));
        var parts = tranTyp.Split('_');
        // Only the first two parts are read, so "3_5" gives type 3 and status 5, and "3_5_9" is
        // read the same way. A value such as "3_x" or "3_" fails parsing and returns an empty
        // list.
        if (!int.TryParse(parts[0], out var bookingType) || !int.TryParse(parts[1], out var status))
            return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>(Array.Empty<Admin.DTO.BookingRetrieveDTO>()));
        // -1 lists every branch; a restricted user's branch and agencies narrow the list.
        var branch = _scopeFilter.GetBranchFilter();
        // A branch filter of 0 or below is sent as -1. The second -1 and the day count, which is 0
        // when absent, are passed through unchanged.
        var result = await _repository.ListByTransactionType(branch > 0 ? branch : -1, -1, bookingType, status, days,
            string.Join(",", _scopeFilter.GetAgencyFilter()));
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.BookingRetrieveDTO>>(result));
    }
}
