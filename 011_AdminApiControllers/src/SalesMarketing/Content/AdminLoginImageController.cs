/*
 * Lets staff list, save and delete the images and the deal entries shown on the admin login
 * screen. Thin actions forward each request to a single login-image service. Both groups follow
 * the same pattern: POST for list and save, HTTP DELETE by long id. Every service result is
 * wrapped in a successful envelope, so success or failure is read from the result object inside
 * rather than from the HTTP status.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.AdminLoginImage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/adminloginimage")]
[Authorize]
public class AdminLoginImageController : ControllerBase
{
    private readonly IAdminLoginImageService _service;
    public AdminLoginImageController(IAdminLoginImageService service)
    {
        _service = service;
    }

    #region Images
    [HttpPost("images/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AdminLoginImageDTO>>>> ListImages()
    {
        var rows = await _service.GetImages();
        return Ok(Envelope.Ok<IReadOnlyList<AdminLoginImageDTO>>(rows));
    }

    /// <summary>
    /// The body is forwarded without a null check, so any validation happens in the service.
    /// </summary>
    [HttpPost("images")]
    public async Task<ActionResult<ApiResponse<AdminLoginImageSaveResult>>> SaveImage([FromBody] AdminLoginImageSaveRequest body)
    {
        var result = await _service.SaveImage(body);
        return Ok(Envelope.Ok(result));
    }

    [HttpDelete("images/{id:long}")]
    public async Task<ActionResult<ApiResponse<AdminLoginImageSaveResult>>> DeleteImage(long id)
    {
        var result = await _service.DeleteImage(id);
        return Ok(Envelope.Ok(result));
    }
    #endregion

    #region Deals
    [HttpPost("deals/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AdminLoginDealDTO>>>> ListDeals()
    {
        var rows = await _service.GetDeals();
        return Ok(Envelope.Ok<IReadOnlyList<AdminLoginDealDTO>>(rows));
    }

    /// <summary>
    /// As with SaveImage, the request goes to the service unchecked.
    /// </summary>
    [HttpPost("deals")]
    public async Task<ActionResult<ApiResponse<AdminLoginDealSaveResult>>> SaveDeal([FromBody] AdminLoginDealSaveRequest body)
    {
        var result = await _service.SaveDeal(body);
        return Ok(Envelope.Ok(result));
    }

    /// <summary>
    /// The long route constraint rejects non-numeric ids before the service is called.
    /// </summary>
    [HttpDelete("deals/{id:long}")]
    public async Task<ActionResult<ApiResponse<AdminLoginDealSaveResult>>> DeleteDeal(long id)
    {
        var result = await _service.DeleteDeal(id);
        return Ok(Envelope.Ok(result));
    }
    #endregion
}
