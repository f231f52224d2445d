/*
 * Reads and saves the search history configuration and deletes entries by id through the injected
 * service. Save and Delete pass the current user's id, or 0 when no user is resolved. A false
 * result becomes a failure envelope with code "400", sent as HTTP 200.
 */
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Services.SearchHistoryConfig;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Settings;

[ApiController]
[Route("api/searchhistoryconfiguration")]
[Authorize]
public class SearchHistoryConfigController : ControllerBase
{
    private readonly ISearchHistoryConfigService _service;
    private readonly ICurrentUserAccessor _current;

    public SearchHistoryConfigController(ISearchHistoryConfigService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("get")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.SearchHistoryConfigDTO>>> Get()
    {
        var item = await _service.Get();
        return Ok(Envelope.Ok(item));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] Admin.DTO.SearchHistoryConfigSaveRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Save(body, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed", "400"));
    }

    /// <summary>
    /// The int constraint means a non-numeric id such as "abc" does not match this route at all.
    /// </summary>
    [HttpPost("{id:int}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _service.Delete(id, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed", "400"));
    }
}
