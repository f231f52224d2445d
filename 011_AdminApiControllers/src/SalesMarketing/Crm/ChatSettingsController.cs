/*
 * Reads and writes the single chat on/off setting through the chat settings service. Both calls
 * use POST, and their results come back wrapped in a success envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.ChatSettings;
using Admin.Services.ChatSettings;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Crm;

[ApiController]
[Route("api/admin/chatsettings")]
[Authorize]
public class ChatSettingsController : ControllerBase
{
    private readonly IChatSettingsService _service;

    public ChatSettingsController(IChatSettingsService service)
    {
        _service = service;
    }

    [HttpPost("")]
    public async Task<ActionResult<ApiResponse<ChatSettingsDTO>>> Get()
    {
        var dto = await _service.Get();
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<ChatSettingsSaveResult>>> Save(
        [FromBody] SaveChatSettingsRequest body)
    {
        // A null body or a missing Enabled value saves false, so an empty request switches chat
        // off.
        var result = await _service.Save(body?.Enabled ?? false);
        return Ok(Envelope.Ok(result));
    }
}
