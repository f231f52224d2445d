/*
 * Serves admin endpoints for mobile promotions by passing each request straight to the injected
 * offer service and returning whatever it gives back in an ApiResponse envelope with HTTP 200.
 * Every action except delete uses POST, reads included. The id segment must parse as a long, so a
 * path such as "abc" matches no action.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.IphoneOffers;
using Admin.Services.IphoneOffers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Offers;

/// <summary>/api/offers/iphoneoffers — admin list / CRUD for iPhone-only
/// promotions.</summary>
[ApiController]
[Route("api/offers/iphoneoffers")]
[Authorize]
public class IphoneOffersController : ControllerBase
{
    private readonly IIphoneOfferService _service;

    public IphoneOffersController(IIphoneOfferService service) => _service = service;

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<MobileOfferDTO>>>> List(
        [FromBody] ListIphoneOffersRequest body)
    {
        // A missing request body counts as OnlyActive false, so the service is asked for every
        // row, not only the active ones.
        var rows = await _service.GetAll(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<MobileOfferDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<MobileOfferDTO>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<MobileOfferSaveResult>>> Save([FromBody] MobileOfferSaveRequest body)
    {
        var result = await _service.Save(body);
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<MobileOfferSaveResult>>> Toggle(long id)
    {
        var result = await _service.Toggle(id);
        return Ok(Envelope.Ok(result));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<MobileOfferSaveResult>>> Delete(long id)
    {
        var result = await _service.Delete(id);
        return Ok(Envelope.Ok(result));
    }
}
