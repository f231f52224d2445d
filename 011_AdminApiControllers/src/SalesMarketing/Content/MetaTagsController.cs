/*
 * Serves page meta tag records to authenticated callers: list, fetch one by id, save and delete.
 * Each is a single awaited service call whose reply is wrapped in the common envelope and returned
 * with status 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.MetaTags;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/metatags")]
[Authorize]
public class MetaTagsController : ControllerBase
{
    private readonly IMetaTagsService _svc;

    public MetaTagsController(IMetaTagsService service)
    {
        _svc = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<MetaTagsDTO>>>> List()
    {
        var items = await _svc.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<MetaTagsDTO>>(items));
    }

    /// <summary>
    /// Unlike the other content controllers, ids here are int. So POST api/cms/metatags/3000000000
    /// fails the constraint and gets 404.
    /// </summary>
    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<MetaTagsDTO>>> GetById(int id)
    {
        var dto = await _svc.GetById(id);
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<MetaTagsSaveResult>>> Save([FromBody] MetaTagsSaveRequest body)
    {
        var r = await _svc.Save(body);
        return Ok(Envelope.Ok(r));
    }

    [HttpDelete("{id:int}")]
    public async Task<ActionResult<ApiResponse<MetaTagsSaveResult>>> Delete(int id)
    {
        var r = await _svc.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
