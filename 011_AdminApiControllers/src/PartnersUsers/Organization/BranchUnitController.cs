/*
 * Exposes lookup, list, get, save, toggle and delete endpoints for branch units, each delegating
 * to the injected IBranchUnitService and wrapping the result in an Envelope. Every response is
 * HTTP 200, and failures are reported inside the envelope body instead of through the status code.
 * A missing record, for example, comes back as a failure message with code "404". These actions
 * need only an authenticated caller, because no permission filter is applied to them.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.BranchUnits;
using Admin.Models.Responses.BranchUnit;
using Admin.Services.BranchUnit;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.PartnersUsers.Organization;

/// <summary>
/// Manages company branch units.
/// </summary>
[ApiController]
[Route("api/branchunits")]
[Authorize]
public class BranchUnitController : ControllerBase
{
    private readonly IBranchUnitService _svc;

    public BranchUnitController(IBranchUnitService service) => _svc = service;

    /// <summary>
    /// Lookups for the BranchUnit edit page: companies + branch-unit type options.
    /// </summary>
    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<BranchUnitLookupsResponse>>> Lookups()
    {
        var r = new BranchUnitLookupsResponse
        {
            Companies      = await _svc.GetCompanies(),
            BranchUnitTypes = _svc.GetBranchUnitTypes().Select(t => new LookupOption { Id = t.Value, Name = t.Text }).ToArray(),
        };
        return Ok(Envelope.Ok(r));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<BranchUnitDTO>>>> GetAll([FromBody] ListBranchUnitsRequest body)
    {
        // A missing body or missing filter value is turned into 0 before the service call.
        var items = await _svc.GetAll(body?.BranchUnitType ?? 0, body?.BranchUnitId ?? 0);
        return Ok(Envelope.Ok<IReadOnlyList<BranchUnitDTO>>(items));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<BranchUnitDTO>>> Get(long id)
    {
        var d = await _svc.GetById(id);
        if (d is null) return Ok(Envelope.Fail($"Branch unit {id} not found", "404"));
        return Ok(Envelope.Ok(d));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] BranchUnitDTO body)
    {
        var r = await _svc.Save(body);
        if (!r.Success) return Ok(Envelope.Fail(r.Message));
        // On success, the client receives only the id reported by the service, together with the
        // service's message.
        return Ok(Envelope.Ok(new SaveResultLong { Id = r.BranchUnitId }, r.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        var ok = await _svc.ToggleActive(id);
        // The service returns only a bool, so any failure is sent to the client with this fixed
        // message.
        if (!ok) return Ok(Envelope.Fail("Failed to toggle branch unit"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var ok = await _svc.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete branch unit"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
