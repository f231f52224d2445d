using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.AgencyTopup;
using Admin.Services.AgencyTopup;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace AdminApi.Controllers.Payments.AgencyFinance;

/// <summary>
/// Controller for agency topup transactions.
/// Provides endpoints for saving, listing, and approving agency topup transactions.
/// Passes the current user's id and name to the service layer.
/// </summary>
[ApiController]
[Route("api/paymentmanagement/agencytopup")]
[Authorize]
public class AgencyTopupController : ControllerBase
{
    private readonly IAgencyTopupService _service;
    private readonly ICurrentUserAccessor _current;

    public AgencyTopupController(IAgencyTopupService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Save an agency topup transaction.
    /// </summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<AgencyTopupSaveResult>>> Save([FromBody] AgencyTopupSaveRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var userName = _current.Current()?.UserName ?? "admin";
        var result = await _service.Save(body, userId, userName);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// List agency topup transactions with optional filtering.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<global::System.Collections.Generic.IReadOnlyList<AgencyTopupListItem>>>> List([FromBody] ListAgencyTopupRequest body)
    {
        var fromDate = body?.FromDate ?? DateTime.Today.AddMonths(-1);
        var toDate = body?.ToDate ?? DateTime.Today.AddDays(1);

        var list = await _service.List(body?.AgencyCsv ?? "0", body?.Status ?? 0, fromDate, toDate);
        return Ok(Envelope.Ok<IReadOnlyList<AgencyTopupListItem>>(list));
    }

    /// <summary>
    /// Get a specific agency topup transaction by ID.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<AgencyTopupListItem>>> ById(long id)
    {
        var result = await _service.GetById(id);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Approve or reject an agency topup transaction.
    /// </summary>
    [HttpPost("approve")]
    public async Task<ActionResult<ApiResponse<AgencyTopupSaveResult>>> Approve([FromBody] AgencyTopupApprovalRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var userName = _current.Current()?.UserName ?? "admin";
        var result = await _service.Approve(body, userId, userName);
        return Ok(Envelope.Ok(result));
    }
}
