/*
 * Exposes the admin HTTP endpoints for additional-service markups. Each action hands its work to
 * IAdditionalServiceMarkupService and wraps the result in an Envelope. Only Save passes the
 * caller's scope, which UserScope builds from the current user. Every outcome, failures included,
 * goes through Ok, so the HTTP status is 200 and the error code ("400" or "404") travels inside
 * the envelope.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.AdditionalServiceMarkup;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Markups;

[ApiController]
[Route("api/additionalservicemarkup")]
[Authorize]
[RequireCurrentUser]
public class AdditionalServiceMarkupController : ControllerBase
{
    private readonly IAdditionalServiceMarkupService _service;
    private readonly ICurrentUserAccessor _current;

    public AdditionalServiceMarkupController(
        IAdditionalServiceMarkupService service,
        ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// The current user is read on each call. isSuperAdmin is true when the user's CustomerType
    /// collection contains the SuperAdmin value, so one user can hold several types. The branch id
    /// may be null.
    /// </summary>
    private (int? iataBranchId, bool isSuperAdmin) UserScope()
    {
        var user = _current.Current();
        var isSuperAdmin = user.CustomerType.Contains((int)CustomerType.SuperAdmin);
        return (user.IATABranchId, isSuperAdmin);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AdditionalServiceMarkupListRow>>>> GetList()
    {
        // No user scope is passed here, so the list is fetched with no branch or super-admin
        // arguments.
        var rows = await _service.GetList();
        return Ok(Envelope.Ok<IReadOnlyList<AdditionalServiceMarkupListRow>>(rows));
    }

    /// <summary>
    /// The {id:long} constraint keeps non-numeric ids from matching this route. A null from the
    /// service becomes a failure envelope with code "404".
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<AdditionalServiceMarkupDetail>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        if (row is null)
            return Ok(Envelope.Fail($"Markup {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<Admin.Models.Common.SaveResult>>> Save(
        [FromBody] SaveAdditionalServiceMarkupRequest body)
    {
        var (iataBranchId, isSuperAdmin) = UserScope();
        // The service gets the caller's branch and super-admin flag. Its message is passed through
        // on both success and failure, and its DiscountId becomes the returned Id.
        var result = await _service.Save(body, iataBranchId, isSuperAdmin);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));
        return Ok(Envelope.Ok(new Admin.Models.Common.SaveResult { Id = result.DiscountId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        // ToggleActive yields only a bool, so the failure envelope carries a fixed message and no
        // reason from the service.
        var ok = await _service.ToggleActive(id);
        if (!ok)
            return Ok(Envelope.Fail("Failed to toggle markup", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        if (!ok)
            return Ok(Envelope.Fail("Failed to delete markup", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
