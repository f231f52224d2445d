/*
 * Manages dashboard notices for partner agents through one service. The actions list notices with
 * an optional active-only flag, fetch one, save, toggle and delete. Each action forwards its
 * arguments unchanged and wraps whatever the service returns in a success envelope, so the HTTP
 * status is 200 whatever the service reports.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.B2BDashboardNotification;
using Admin.Services.B2BDashboardNotification;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Crm;

[ApiController]
[Route("api/cms/b2bdashboardnotification")]
[Authorize]
public class B2BDashboardNotificationController : ControllerBase
{
    private readonly IB2BDashboardNotificationService _service;

    public B2BDashboardNotificationController(IB2BDashboardNotificationService service)
    {
        _service = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<B2BDashboardNotificationDTO>>>> List(
        [FromBody] ListB2BDashboardNotificationRequest body)
    {
        // If the body or its OnlyActive value is absent, the service receives false.
        var rows = await _service.GetAll(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<B2BDashboardNotificationDTO>>(rows));
    }

    /// <summary>
    /// Fetching a single notice also uses POST, keyed only by the id in the route.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<B2BDashboardNotificationDTO>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<B2BDashboardNotificationSaveResult>>> Save(
        [FromBody] B2BDashboardNotificationSaveRequest body)
    {
        var result = await _service.Save(body);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// Toggle takes no body, so the service alone decides which state comes next for this id.
    /// </summary>
    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<B2BDashboardNotificationSaveResult>>> Toggle(long id)
    {
        var result = await _service.Toggle(id);
        return Ok(Envelope.Ok(result));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<B2BDashboardNotificationSaveResult>>> Delete(long id)
    {
        var result = await _service.Delete(id);
        return Ok(Envelope.Ok(result));
    }
}
