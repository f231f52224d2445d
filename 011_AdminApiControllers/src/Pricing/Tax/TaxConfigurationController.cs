/*
 * Exposes tax configuration rows over HTTP. Each action reads the signed-in user through the
 * accessor and passes ids, filters and user scope to the tax configuration service. It then wraps
 * the service's answer in an Envelope. Success and failure both come back as HTTP 200, so callers
 * must read the envelope, not the status code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TaxConfiguration;
using Admin.Services.TaxConfiguration;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Tax;

[ApiController]
[Route("api/taxconfiguration")]
[Authorize]
[RequireCurrentUser]
public class TaxConfigurationController : ControllerBase
{
    private readonly ITaxConfigurationService _svc;
    private readonly ICurrentUserAccessor _current;

    public TaxConfigurationController(ITaxConfigurationService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>
    /// Builds the caller's scope from the current user. isIata is set when CustomerType contains 1
    /// and isSuperAdmin when it contains 0. A user whose CustomerType holds both values gets both
    /// flags true, and one holding neither gets both false.
    /// </summary>
    private (long UserId, int? IataBranchId, bool IsIataCustomer, bool IsSuperAdmin, string UserName) UserScope()
    {
        var u = _current.Current();
        var isIata = u.CustomerType.Contains((int)CustomerType.SubBranch);
        var isSuperAdmin = u.CustomerType.Contains((int)CustomerType.SuperAdmin);
        return (u.UserId, u.IATABranchId, isIata, isSuperAdmin, u.UserName);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TaxConfigurationRow>>>> GetList([FromBody] GetTaxConfigListRequest? body)
    {
        // A missing body is allowed. Each absent filter becomes 0 and Country becomes null, so an
        // empty POST still calls the service with the user's id, branch and isIata flag.
        var (userId, branch, isIata, _, _) = UserScope();
        var rows = await _svc.GetList(
            body?.IataBranchId ?? 0,
            body?.AgencyId ?? 0,
            body?.TransactionTypeId ?? 0,
            body?.SubPropertyId ?? 0,
            body?.Country,
            userId, branch, isIata);
        return Ok(Envelope.Ok((IReadOnlyList<TaxConfigurationRow>)rows));
    }

    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<TaxConfigurationRow>>> GetById(int id)
    {
        var row = await _svc.GetById(id);
        // Not found is still an HTTP 200, and the "404" is carried inside the failure envelope.
        if (row == null) return Ok(Envelope.Fail($"Tax config {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveTaxConfigurationRequest body)
    {
        var (userId, branch, _, isSuperAdmin, userName) = UserScope();
        // Save receives isSuperAdmin, where GetList passes isIata. The service's message is passed
        // back on both success and failure.
        var result = await _svc.Save(body, userId, userName, branch, isSuperAdmin);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        return Ok(Envelope.Ok(new SaveResult { Id = result.Id }, result.Message));
    }

    [HttpPost("{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(int id)
    {
        var (userId, _, _, _, userName) = UserScope();
        var ok = await _svc.ToggleActive(id, userId, userName);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle tax config"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:int}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(int id)
    {
        var ok = await _svc.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete tax config"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
