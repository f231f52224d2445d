/*
 * Forwards advertisement list, read, save and delete requests to the advertisement service and
 * returns each result unchecked inside an OK envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.Advertisement;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Channels;

[ApiController]
[Route("api/offers/advertisements")]
[Authorize]
public class AdvertisementsController : ControllerBase
{
    private readonly IAdvertisementService _svc;

    public AdvertisementsController(IAdvertisementService service) => _svc = service;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AdvertisementDTO>>>> List()
        => Ok(Envelope.Ok<IReadOnlyList<AdvertisementDTO>>(await _svc.GetAll()));

    /// <summary>
    /// Only numeric ids match here, which keeps the literal list and save routes separate. Reads
    /// use POST.
    /// </summary>
    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<AdvertisementDTO>>> GetById(int id)
        => Ok(Envelope.Ok(await _svc.GetById(id)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<AdvertisementSaveResult>>> Save(
        [FromBody] AdvertisementSaveRequest body)
        => Ok(Envelope.Ok(await _svc.Save(body)));

    /// <summary>
    /// Deleting uses HTTP DELETE on the same id path that POST reads from.
    /// </summary>
    [HttpDelete("{id:int}")]
    public async Task<ActionResult<ApiResponse<AdvertisementSaveResult>>> Delete(int id)
        => Ok(Envelope.Ok(await _svc.Delete(id)));
}
