/*
 * Exposes list, get, save, toggle and delete for special offers. Each action makes one awaited
 * call on the injected service and returns the result inside an ApiResponse with status 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.SpecialOffers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Offers;

/// <summary>/api/offers/specialoffers. Same shape as the IphoneOffers
/// controller: list, get, save, toggle and delete.</summary>
[ApiController]
[Route("api/offers/specialoffers")]
[Authorize]
public class SpecialOffersController : ControllerBase
{
    private readonly ISpecialOfferService _service;

    public SpecialOffersController(ISpecialOfferService service) => _service = service;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SpecialOfferDTO>>>> List()
    {
        // List reads no request body, so unlike the mobile promotions list there is no active-only
        // filter here.
        var rows = await _service.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<SpecialOfferDTO>>(rows));
    }

    /// <summary>
    /// Get-by-id and delete share the "{id:long}" template and are told apart only by the POST and
    /// DELETE verbs.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<SpecialOfferDTO>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SpecialOfferSaveResult>>> Save([FromBody] SpecialOfferSaveRequest body)
    {
        var result = await _service.Save(body);
        // The service's save result is returned unchanged, and this action adds no checks of its
        // own beyond model binding.
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<SpecialOfferSaveResult>>> Toggle(long id)
    {
        var result = await _service.Toggle(id);
        return Ok(Envelope.Ok(result));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<SpecialOfferSaveResult>>> Delete(long id)
    {
        var result = await _service.Delete(id);
        return Ok(Envelope.Ok(result));
    }
}
