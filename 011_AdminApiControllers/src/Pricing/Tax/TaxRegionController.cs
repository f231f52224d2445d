/*
 * Manages tax regions over HTTP with int ids. Listing is scoped to the signed-in user's id, and
 * single reads use the id alone. Save, active toggle and delete pass both the user's id and name
 * to the region service. Each service result becomes an Envelope success or failure, always
 * returned with HTTP 200.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.TaxRegion;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Tax;

[ApiController]
[Route("api/taxregion")]
[Authorize]
[RequireCurrentUser]
public class TaxRegionController : ControllerBase
{
    private readonly ITaxRegionService _svc;
    private readonly ICurrentUserAccessor _current;

    public TaxRegionController(ITaxRegionService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    private (long UserId, string UserName) UserScope()
    {
        var u = _current.Current();
        return (u.UserId, u.UserName);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TaxRegionRow>>>> GetList()
    {
        var (userId, _) = UserScope();
        // The service's list is cast to IReadOnlyList so it fits the envelope's declared type.
        var rows = await _svc.GetAll(userId);
        return Ok(Envelope.Ok((IReadOnlyList<TaxRegionRow>)rows));
    }

    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<TaxRegionRow>>> GetById(int id)
    {
        var row = await _svc.GetById(id);
        if (row == null) return Ok(Envelope.Fail($"Tax region {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveTaxRegionRequest body)
    {
        var (userId, userName) = UserScope();
        // A failed save returns the service's own message. A successful one returns the saved id
        // in SaveResult together with that message.
        var result = await _svc.Save(body, userId, userName);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        return Ok(Envelope.Ok(new SaveResult { Id = result.Id }, result.Message));
    }

    [HttpPost("{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(int id)
    {
        var (userId, userName) = UserScope();
        // Toggle is a POST with no body, so the controller sends no target state. It only reports
        // whether the service call succeeded.
        var ok = await _svc.ToggleActive(id, userId, userName);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle tax region"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:int}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(int id)
    {
        var (userId, userName) = UserScope();
        var ok = await _svc.Delete(id, userId, userName);
        if (!ok) return Ok(Envelope.Fail("Failed to delete tax region"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
