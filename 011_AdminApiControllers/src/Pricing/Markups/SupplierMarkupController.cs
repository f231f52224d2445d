/*
 * Provides HTTP endpoints for supplier markups, handing each action to the injected service and
 * returning envelopes with HTTP 200 even on failure. Listing scopes results by the caller's branch
 * and IATC flag, and saving passes the user name, branch and admin flag. Lookup identifies a
 * record by a markup id plus an optional unique id, both taken from the query string. Toggle and
 * delete work on a batch of markup ids from the request body.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.SupplierMarkup;
using Admin.Services.SupplierMarkup;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Markups;

[ApiController]
[Route("api/suppliermarkup")]
[Authorize]
[RequireCurrentUser]
public class SupplierMarkupController : ControllerBase
{
    private readonly ISupplierMarkupService _service;
    private readonly ICurrentUserAccessor _current;

    public SupplierMarkupController(ISupplierMarkupService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Role flags come from membership tests on CustomerType, so a user may hold both roles; no
    /// company id is taken.
    /// </summary>
    private (int? iataBranchId, bool isIatcUser, bool isAdminUser, string userName) UserScope()
    {
        var u = _current.Current();
        var isIatc = u.CustomerType.Contains((int)CustomerType.SubBranch);
        var isAdmin = u.CustomerType.Contains((int)CustomerType.SuperAdmin);
        return (u.IATABranchId, isIatc, isAdmin, u.UserName);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierMarkupListRow>>>> GetList(
        [FromBody] GetSupplierMarkupListRequest body)
    {
        // There is no agency filter check here, unlike the general markup list.
        var (branchId, isIatcUser, _, _) = UserScope();
        // Here AgencyId comes before IataBranchId, the reverse of the general markup service call.
        // Absent fields default to 0, and Search defaults to null.
        var rows = await _service.GetList(
            body?.Mode ?? 0, body?.AgencyId ?? 0, body?.IataBranchId ?? 0,
            body?.ApiId ?? 0, body?.TransactionTypeId ?? 0, body?.Search,
            branchId, isIatcUser);
        return Ok(Envelope.Ok((IReadOnlyList<SupplierMarkupListRow>)rows));
    }

    [HttpPost("byid")]
    public async Task<ActionResult<ApiResponse<SupplierMarkupDetail>>> GetById(
        [FromQuery] long markupId, [FromQuery] string? uniqueId)
    {
        // A null uniqueId is passed through unchanged to the service along with the markup id.
        var detail = await _service.GetByUniqueId(markupId, uniqueId);
        if (detail is null) return Ok(Envelope.Fail($"Markup {markupId} not found", "404"));
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveSupplierMarkupRequest body)
    {
        var (branchId, _, isAdminUser, userName) = UserScope();
        var result = await _service.Save(body, userName, branchId, isAdminUser);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        // The service's DiscountId is returned as the Id on success, together with its message.
        return Ok(Envelope.Ok(new SaveResult { Id = result.DiscountId }, result.Message));
    }

    [HttpPost("toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle([FromBody] ToggleSupplierMarkupRequest body)
    {
        // All ids in the batch share one boolean result, so a failure does not say which ids were
        // affected.
        var ok = await _service.Toggle(body.MarkupIds);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle markup"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpPost("delete")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete([FromBody] ToggleSupplierMarkupRequest body)
    {
        // Delete reuses the toggle request type and runs as a POST on its own path, taking the
        // same list of ids.
        var ok = await _service.Delete(body.MarkupIds);
        if (!ok) return Ok(Envelope.Fail("Failed to delete markup"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
