/*
 * Reads and saves the single general settings record through the injected service and returns
 * whatever it yields inside a success envelope. Neither action turns a result into a failure
 * envelope, and no user id is passed.
 */
using Admin.Models.Common;
using Admin.Services.GeneralSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.System.Settings;

[ApiController]
[Route("api/admin/generalsettings")]
[Authorize]
public class GeneralSettingsController : ControllerBase
{
    private readonly IGeneralSettingsService _service;

    public GeneralSettingsController(IGeneralSettingsService service)
    {
        _service = service;
    }

    /// <summary>
    /// The empty template makes the controller's base route itself the read endpoint, reached by
    /// POST.
    /// </summary>
    [HttpPost("")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.GeneralSettingsDTO>>> Get()
    {
        var item = await _service.Get();
        return Ok(Envelope.Ok(item));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.GeneralSettingsSaveResult>>> Save([FromBody] Admin.DTO.GeneralSettingsSaveRequest body)
    {
        var result = await _service.Save(body);
        return Ok(Envelope.Ok(result));
    }
}
