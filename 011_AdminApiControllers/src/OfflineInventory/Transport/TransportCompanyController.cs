/*
 * Wraps ITransportCompanyService in list, read, save, toggle and delete endpoints that need an
 * authenticated caller but carry no user id. Each action awaits one service call and maps its
 * outcome to an envelope. Every response is HTTP 200, even on failure, so the envelope code "404"
 * or "400" is the only error signal.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransportCompany;
using Admin.Services.TransportCompany;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Transport;

[ApiController]
[Route("api/transportcompanies")]
[Authorize]
public class TransportCompanyController : ControllerBase
{
    private readonly ITransportCompanyService svc;

    public TransportCompanyController(ITransportCompanyService service) => svc = service;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportCompanyDTO>>>> GetList(
        [FromBody] ListTransportCompaniesRequest body)
    {
        // When the body is absent, OnlyActive is taken as false.
        var rows = await svc.GetList(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransportCompanyDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<TransportCompanyDTO>>> GetById(long id)
    {
        var dto = await svc.GetById(id);
        // A null DTO from the service is the only not-found case, and the requested id is echoed
        // in the message.
        if (dto is null)
            return Ok(Envelope.Fail($"Transport company {id} not found", "404"));
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save([FromBody] SaveTransportCompanyRequest body)
    {
        var result = await svc.Save(body);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));
        // ITransportCompanyId is copied into SaveResultLong.Id for the caller.
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.ITransportCompanyId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        var success = await svc.Toggle(id);
        if (!success)
            return Ok(Envelope.Fail("Failed to toggle transport company", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        // A false result gives one generic "400" message, whatever the cause.
        var success = await svc.Delete(id);
        if (!success)
            return Ok(Envelope.Fail("Failed to delete transport company", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
