/*
 * Manages content-page entries for a fixed group of page names, with "aboutus" as the default. Any
 * page name sent by the client is trimmed and checked case-insensitively against the allowed set.
 * Blank or unknown names silently become the default rather than being rejected, so list and save
 * always target an allowed page. Fetch, toggle and delete work by id alone and skip the page-name
 * check. Every outcome is returned inside a successful envelope.
 */
using System.Linq;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.AboutUs;
using Admin.Services.CmsPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/aboutus")]
[Authorize]
public class AboutUsController : ControllerBase
{
    private readonly ICmsPageService _service;
    public AboutUsController(ICmsPageService service)
    {
        _service = service;
    }

    /// <summary>
    /// For About Us (default), also allows Why Us, Profile, Meet the Team, Careers.
    /// </summary>
    public static readonly HashSet<string> AllowedPageNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "aboutus",
        "whyus",
        "profile",
        "meettheteam",
        "careers"
    };

    /// <summary>
    /// Used whenever the requested name is blank or not in AllowedPageNames.
    /// </summary>
    private const string DefaultPageName = "aboutus";

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CmsPageItemDTO>>>> List([FromBody] ListAboutUsRequest body)
    {
        // The body may be null, and the null-conditional check sends a missing body to the
        // default. For example, null or "   " both list "aboutus". " WhyUs " is trimmed and
        // matches "whyus", but the casing as sent is what gets passed on.
        var pageName = string.IsNullOrWhiteSpace(body?.PageName)
            ? DefaultPageName
            : body.PageName.Trim();
        if (!AllowedPageNames.Contains(pageName))
            pageName = DefaultPageName;
        var rows = await _service.GetByPageName(pageName);
        return Ok(Envelope.Ok<IReadOnlyList<CmsPageItemDTO>>(rows));
    }

    /// <summary>Allowed page names for About Us module.</summary>
    [HttpPost("pages")]
    public ActionResult<ApiResponse<IReadOnlyList<string>>> Pages()
    {
        // The returned order follows HashSet enumeration, which is not guaranteed to match the
        // order the names are declared in.
        var list = AllowedPageNames.ToList();
        return Ok(Envelope.Ok<IReadOnlyList<string>>(list));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<CmsPageItemDTO?>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Save([FromBody] CmsPageItemSaveRequest body)
    {
        // A missing body is reported as a successful envelope whose result has Success false, not
        // as an HTTP error.
        if (body == null)
            return Ok(Envelope.Ok(new CmsPageItemSaveResult { Success = false, Message = "Request is required." }));

        var pageName = string.IsNullOrWhiteSpace(body.PageName)
            ? DefaultPageName
            : body.PageName.Trim();
        if (!AllowedPageNames.Contains(pageName))
            pageName = DefaultPageName;
        // Writes the normalized name back onto the request so that the service only ever receives
        // an allowed page name.
        body.PageName = pageName;

        var result = await _service.Save(body);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Toggle(long id)
    {
        var result = await _service.Toggle(id);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Delete uses HTTP DELETE, while every other action in this controller is a POST.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Delete(long id)
    {
        var result = await _service.Delete(id);
        return Ok(Envelope.Ok(result));
    }
}
