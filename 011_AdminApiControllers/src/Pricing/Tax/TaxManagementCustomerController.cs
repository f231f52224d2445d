/*
 * Lists, reads, saves and deletes customer tax assignments through the customer tax service, using
 * long ids throughout. Listing takes an int taxType from the route plus the signed-in user's id.
 * Save and delete also pass the user's name. Every reply is an Envelope sent with HTTP 200.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.TaxManagementCustomer;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Tax;

[ApiController]
[Route("api/taxmanagementcustomer")]
[Authorize]
[RequireCurrentUser]
public class TaxManagementCustomerController : ControllerBase
{
    private readonly ITaxManagementCustomerService _svc;
    private readonly ICurrentUserAccessor _current;

    public TaxManagementCustomerController(ITaxManagementCustomerService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    private (long UserId, string UserName) UserScope()
    {
        var u = _current.Current();
        return (u.UserId, u.UserName);
    }

    /// <summary>
    /// The :int constraint means a non-numeric taxType does not match this route, so the action
    /// never sees it.
    /// </summary>
    [HttpPost("list/{taxType:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TaxManagementCustomerRow>>>> GetList(int taxType)
    {
        var (userId, _) = UserScope();
        var rows = await _svc.GetAll(taxType, userId);
        return Ok(Envelope.Ok((IReadOnlyList<TaxManagementCustomerRow>)rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<TaxManagementCustomerRow>>> GetById(long id)
    {
        var row = await _svc.GetById(id);
        // A missing row is reported as a failure envelope with code "404" inside an HTTP 200.
        if (row == null) return Ok(Envelope.Fail($"Tax customer {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveTaxManagementCustomerRequest body)
    {
        var (userId, userName) = UserScope();
        var result = await _svc.Save(body, userId, userName);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        var (userId, userName) = UserScope();
        // The service reports only a bool, so any reason for a failed delete is replaced by the
        // fixed message below.
        var ok = await _svc.Delete(id, userId, userName);
        if (!ok) return Ok(Envelope.Fail("Failed to delete tax customer"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
