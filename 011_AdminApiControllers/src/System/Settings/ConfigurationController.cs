/*
 * Provides admin POST endpoints for two areas. Configuration types can be listed, fetched, saved
 * and toggled by int id. Configuration settings add a free-text search when listing and a delete
 * keyed by a configuration id and a key id. Each action passes to the configuration service, and
 * the write actions first take the caller's user id from the current-user accessor, using 0 when
 * none is available. This controller never builds a failure envelope; any outcome detail travels
 * in the result objects the service returns.
 */
namespace AdminApi.Controllers.System.Settings;

using global::System.Collections.Generic;
using global::System.Threading.Tasks;
using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Configuration;
using Admin.Services.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

[ApiController]
[Authorize]
[Route("api/configuration")]
public class ConfigurationController : ControllerBase
{
    private readonly IConfigurationService _service;
    private readonly ICurrentUserAccessor _current;

    public ConfigurationController(IConfigurationService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("types/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ConfigurationTypeDTO>>>> ListTypes(
        [FromBody] ConfigurationTypeListRequest body)
    {
        // OnlyActive defaults to false when the body or the flag is null.
        var detail = await _service.GetTypes(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<ConfigurationTypeDTO>>(detail));
    }

    /// <summary>
    /// The int constraint keeps the literal types/list route from being read as an id; ids here are
    /// int, unlike the long ids in the other settings controllers.
    /// </summary>
    [HttpPost("types/{id:int}")]
    public async Task<ActionResult<ApiResponse<ConfigurationTypeDTO>>> GetType(int id)
    {
        var detail = await _service.GetTypeById(id);
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("types")]
    public async Task<ActionResult<ApiResponse<ConfigurationTypeSaveResult>>> SaveType(
        [FromBody] ConfigurationTypeSaveRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var detail = await _service.SaveType(body, userId);
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("types/{id:int}/toggle")]
    public async Task<ActionResult<ApiResponse<ConfigurationTypeSaveResult>>> ToggleType(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var detail = await _service.ToggleType(id, userId);
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("settings/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ConfigurationSettingsDTO>>>> ListSettings(
        [FromBody] SettingsListRequest body)
    {
        // Search is passed as null when the body is missing, and the service decides how to treat
        // a null search.
        var detail = await _service.GetSettings(body?.Search);
        return Ok(Envelope.Ok<IReadOnlyList<ConfigurationSettingsDTO>>(detail));
    }

    [HttpPost("settings/{id:int}")]
    public async Task<ActionResult<ApiResponse<ConfigurationSettingsDTO>>> GetSetting(int id)
    {
        var detail = await _service.GetSettingById(id);
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("settings")]
    public async Task<ActionResult<ApiResponse<ConfigurationSettingsSaveResult>>> SaveSettings(
        [FromBody] ConfigurationSettingsSaveRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var detail = await _service.SaveSettings(body, userId);
        return Ok(Envelope.Ok(detail));
    }

    /// <summary>
    /// Both keys come from the body, not the route, and the literal segment delete cannot be taken
    /// by settings/{id:int} because it is not an int.
    /// </summary>
    [HttpPost("settings/delete")]
    public async Task<ActionResult<ApiResponse<ConfigurationSettingsSaveResult>>> DeleteSettings(
        [FromBody] DeleteSettingsRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var detail = await _service.DeleteSettings(body.IdConfiguration, body.IdKey, userId);
        return Ok(Envelope.Ok(detail));
    }
}
