/*
 * Exposes pay-later administration through POST routes under api/paylater, covering settings rows,
 * credential rows, one additional-settings record and an auto-ticket day count, all read or
 * changed through IPayLaterService. Each write first resolves the acting user id from
 * ICurrentUserAccessor and hands it to the service with the payload or id. Boolean results from
 * the service become Envelope.Ok or Envelope.Fail, and both are sent with HTTP 200, so callers
 * must read the envelope to tell success from failure. Reads wrap whatever the service returns in
 * Envelope.Ok with no checks.
 */
using Admin.Models.Common;
using Admin.Services.PayLater;
using AdminApi.Auth;
using AdminApi.Controllers.Common;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
namespace AdminApi.Controllers.Payments.Gateways;
[ApiController]
[Route("api/paylater")]
[Authorize]
public class PayLaterController : ControllerBase
{
    private readonly IPayLaterService _svc;
    private readonly ICurrentUserAccessor _current;
    public PayLaterController(IPayLaterService service, ICurrentUserAccessor current) { _svc = service; _current = current; }

    /// <summary>
    /// Every route here is POST, including the read-only ones, so clients call lists and lookups
    /// the same way they call saves.
    /// </summary>
    [HttpPost("settings/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PayLaterItemDTO>>>> SettingsList()
    {
        var rows = await _svc.ListSettings();
        return Ok(Envelope.Ok((IReadOnlyList<Admin.DTO.PayLaterItemDTO>)rows));
    }
    /// <summary>
    /// The lookup result is wrapped directly with no null check, so an unknown id still comes back
    /// inside a success envelope carrying whatever GetById returned.
    /// </summary>
    [HttpPost("settings/{id:int}")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.PayLaterItemDTO>>> SettingsById(int id)
        => Ok(Envelope.Ok(await _svc.GetById(id)));

    [HttpPost("settings")]
    public async Task<ActionResult<ApiResponse<object>>> SettingsSave([FromBody] Admin.DTO.PayLaterSettingsSaveRequest body)
    {
        // There is no RequireCurrentUser filter on this controller, so a request with no resolved
        // current user reaches the service with user id 0.
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _svc.SaveSettings(body, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("settings/{id:int}/toggle")]
    public async Task<ActionResult<ApiResponse<object>>> SettingsToggle(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _svc.ToggleSettings(id, userId);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Toggle failed"));
    }

    [HttpPost("settings/{id:int}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> SettingsDelete(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // Deletion goes to the same _svc.Delete(id, userId) that CredentialsDelete uses, so this
        // layer does not tell a settings id apart from a credential id.
        var ok = await _svc.Delete(id, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }

    [HttpPost("credentials/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PayLaterItemDTO>>>> CredentialsList()
        => Ok(Envelope.Ok((IReadOnlyList<Admin.DTO.PayLaterItemDTO>)await _svc.ListCredentials()));
    [HttpPost("credentials")]
    public async Task<ActionResult<ApiResponse<object>>> CredentialsSave([FromBody] Admin.DTO.PayLaterCredentialSaveRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _svc.SaveCredentials(body, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }
    [HttpPost("credentials/{id:int}/toggle")]
    public async Task<ActionResult<ApiResponse<object>>> CredentialsToggle(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _svc.ToggleCredential(id, userId);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Toggle failed"));
    }

    [HttpPost("credentials/{id:int}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> CredentialsDelete(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // This calls the same _svc.Delete(id, userId) as SettingsDelete; the route segment is the
        // only difference between the two deletes.
        var ok = await _svc.Delete(id, userId);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
    }

    [HttpPost("additional")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.PayLaterAdditionalSettingsDTO>>> AdditionalGet()
        => Ok(Envelope.Ok(await _svc.GetAdditional()));

    [HttpPost("additional/save")]
    public async Task<ActionResult<ApiResponse<object>>> AdditionalSave([FromBody] Admin.DTO.PayLaterAdditionalSettingsDTO body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        var ok = await _svc.SaveAdditional(body, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

    [HttpPost("autoticketdays")]
    public async Task<ActionResult<ApiResponse<int>>> AutoTicketDaysGet()
        => Ok(Envelope.Ok(await _svc.GetAutoTicketDays()));

    [HttpPost("autoticketdays/save")]
    public async Task<ActionResult<ApiResponse<object>>> AutoTicketDaysSave([FromBody] Admin.Models.Requests.PayLater.AutoTicketDaysRequest body)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // A null body makes body?.Days null, so ?? sends 0 days to the service instead of
        // throwing.
        var ok = await _svc.SaveAutoTicketDays(body?.Days ?? 0, userId);
        return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
    }

}
