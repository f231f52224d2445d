/*
 * Manages translation resource keys and their per-language values, with a permission attribute on
 * each action on top of authorization and the current-user filter. Reads list the languages,
 * search keys by key and value text, or load one key's detail with an isApp flag passed through to
 * the service. Save maps the submitted culture values to service inputs and reports how many rows
 * were written, and Delete removes by numeric id. A failure is returned as HTTP 200 with a code
 * such as "404" or "400" inside the envelope.
 */
using Admin.Models.Common;
using Admin.Models.Requests.ResourceKeys;
using Admin.Services.ResourceKeys;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Settings;

/// <summary>
/// Resource / culture app-language translation management.
/// All routes are POST (even for read-only listings).
/// </summary>
[ApiController]
[Route("api/resourcekeys")]
[Authorize]
[RequireCurrentUser]
public class ResourceKeysController : ControllerBase
{
    private readonly IResourceKeyService _service;

    public ResourceKeysController(IResourceKeyService service)
    {
        _service = service;
    }

    [HttpPost("languages")]
    [RequirePermission("View ResourceKey")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.ResourceLanguageDTO>>>> Languages()
    {
        var items = await _service.GetLanguages();
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.ResourceLanguageDTO>>(items));
    }

    [HttpPost("search")]
    [RequirePermission("View ResourceKey")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.ResourceKeyListItemDTO>>>> Search(
        [FromBody] SearchResourceKeysRequest body)
    {
        // Either criterion may be null, including when the body itself is missing.
        var items = await _service.Search(body?.Key, body?.Value);
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.ResourceKeyListItemDTO>>(items));
    }

    /// <summary>
    /// In ASP.NET Core routing, literal routes such as languages, search and save win over this key
    /// template, so those words never reach this action as keys.
    /// </summary>
    [HttpPost("{key}")]
    [RequirePermission("View ResourceKey", "Edit ResourceKey")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.ResourceKeyDetailDTO>>> GetByKey(
        string key, [FromQuery] bool isApp = false)
    {
        var item = await _service.GetByKey(key, isApp);
        if (item == null)
        {
            return Ok(Envelope.Fail($"Resource key '{key}' not found", "404"));
        }
        return Ok(Envelope.Ok(item));
    }

    [HttpPost("save")]
    [RequirePermission("Save ResourceKey", "Edit ResourceKey")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SaveResourceKeyRequest body)
    {
        if (!ModelState.IsValid)
        {
            return Ok(Envelope.Fail("Validation failed", "400"));
        }

        // The projection is lazy, so it runs only when the service enumerates the inputs.
        var cultureInputs = body.CultureValues.Select(c => new SaveResourceCultureValueInput
        {
            LangCode = c.LangCode,
            Value = c.Value
        });

        var rows = await _service.Save(body.Key, body.IsApp, cultureInputs);
        // For example, a return of 3 yields "3 culture rows saved", and a return of 0 or less is
        // reported as a failure.
        return rows > 0 ? Ok(Envelope.Ok($"{rows} culture rows saved")) : Ok(Envelope.Fail("Save failed", "400"));
    }

    [HttpPost("{id:int}/delete")]
    [RequirePermission("Delete ResourceKey")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        var rows = await _service.Delete(id);
        return rows > 0 ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail($"Failed to delete resource {id}", "400"));
    }
}
