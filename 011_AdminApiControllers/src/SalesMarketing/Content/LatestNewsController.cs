/*
 * Manages latest-news items through the shared CMS page service, scoped by a fixed page name. List
 * reads only that page, and save stamps the name onto the request. Get, toggle and delete pass
 * only the id.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.CmsPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/latestnews")]
[Authorize]
public class LatestNewsController : ControllerBase
{
    private readonly ICmsPageService _svc;
    /// <summary>
    /// Ties every list and save in this controller to one page of the shared service.
    /// </summary>
    private const string PageName = "LatestNews";

    public LatestNewsController(ICmsPageService service)
    {
        _svc = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CmsPageItemDTO>>>> List()
    {
        var items = await _svc.GetByPageName(PageName);
        return Ok(Envelope.Ok<IReadOnlyList<CmsPageItemDTO>>(items));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<CmsPageItemDTO>>> GetById(long id)
    {
        var dto = await _svc.GetById(id);
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Save([FromBody] CmsPageItemSaveRequest body)
    {
        if (body != null)
            body.PageName = PageName;
        var r = await _svc.Save(body);
        return Ok(Envelope.Ok(r));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Toggle(long id)
    {
        var r = await _svc.Toggle(id);
        return Ok(Envelope.Ok(r));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Delete(long id)
    {
        var r = await _svc.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
