/*
 * Serves tax definitions over HTTP with long ids. Listing and type lookup are scoped to the
 * signed-in user's id, while single reads go by id alone. Save and delete also pass the user's
 * name to the definition service. Every outcome, including not-found and failed writes, returns
 * HTTP 200 with an Envelope success or failure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.TaxDefinition;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Tax;

[ApiController]
[Route("api/taxdefinition")]
[Authorize]
[RequireCurrentUser]
public class TaxDefinitionController : ControllerBase
{
    private readonly ITaxDefinitionService _svc;
    private readonly ICurrentUserAccessor _current;

    public TaxDefinitionController(ITaxDefinitionService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>
    /// Reduces the current user to the id and name that the service calls need.
    /// </summary>
    private (long UserId, string UserName) UserScope()
    {
        var u = _current.Current();
        return (u.UserId, u.UserName);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TaxDefinitionRow>>>> GetList()
    {
        var (userId, _) = UserScope();
        var rows = await _svc.GetAll(userId);
        return Ok(Envelope.Ok((IReadOnlyList<TaxDefinitionRow>)rows));
    }

    [HttpPost("bytype/{taxType}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TaxDefinitionRow>>>> GetByType(string taxType)
    {
        var (userId, _) = UserScope();
        var rows = await _svc.GetAll(userId);
        // Reuses GetAll and filters in memory rather than asking the service by type. Matching
        // ignores case, so a taxType of "vat" matches a Tax_Type of "VAT". An unknown type yields
        // an empty successful list rather than a failure.
        var filtered = rows.Where(r => string.Equals(r.Tax_Type, taxType, global::System.StringComparison.OrdinalIgnoreCase)).ToList();
        return Ok(Envelope.Ok((IReadOnlyList<TaxDefinitionRow>)filtered));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<TaxDefinitionRow>>> GetById(long id)
    {
        var row = await _svc.GetById(id);
        if (row == null) return Ok(Envelope.Fail($"Tax definition {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveTaxDefinitionRequest body)
    {
        var (userId, userName) = UserScope();
        var result = await _svc.Save(body, userId, userName);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        // SaveResultLong carries the long id the service returned, together with the service's
        // message.
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var (userId, userName) = UserScope();
        var ok = await _svc.Delete(id, userId, userName);
        if (!ok) return Ok(Envelope.Fail("Failed to delete tax definition"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
