/*
 * Exposes staff-only endpoints for five transport tabs: cancellation rules, modalities, stop-sales
 * periods, prices and itineraries. Each tab has list, save, toggle-active and delete actions.
 * Every action passes its input to the injected tab service and wraps the result in the shared
 * Envelope response. Failures still go out with HTTP 200 and carry a failure envelope with code
 * "400", so clients must check the envelope rather than the HTTP status.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransportTabs;
using Admin.Services.TransportTabs;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Transport;

/// <summary>
/// Transport module tabs — Cancellation, Modality, Stop Sales, Prices, Itineraries.
/// List/Save/Toggle/Delete for each.
/// </summary>
[ApiController]
[Microsoft.AspNetCore.Authorization.Authorize]
public class TransportTabsController : ControllerBase
{
    /// <summary>
    /// The one service all five tabs use; the controller holds no other state, so requests don't
    /// depend on each other.
    /// </summary>
    private readonly ITransportTabsService _service;

    /// <summary>
    /// Filled by dependency injection; the class-level Authorize attribute means every action below
    /// needs a signed-in user before this service is reached.
    /// </summary>
    public TransportTabsController(ITransportTabsService service)
    {
        _service = service;
    }

    #region Cancellation
    /// <summary>
    /// The filter travels in a POST body, and the body may be absent.
    /// </summary>
    [HttpPost("api/transportcancellations/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportCancellationDTO>>>> ListCancellations(
        [FromBody] ListTransportTabRequest? body)
    {
        // With no body, both filters fall back, so an empty POST calls GetCancellations(0, false);
        // what id 0 selects is up to the service.
        var items = await _service.GetCancellations(body?.TransportMasterId ?? 0, body?.OnlyActive ?? false);
        // The explicit IReadOnlyList type argument makes the envelope's data type match the
        // declared return type.
        return Ok(Envelope.Ok<IReadOnlyList<TransportCancellationDTO>>(items));
    }

    [HttpPost("api/transportcancellations")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveCancellation([FromBody] TransportCancellationDTO? body)
    {
        // The body goes to the service as received; the service's result decides both the id and
        // the message the client sees.
        var r = await _service.SaveCancellation(body!);
        // On success the client gets the stored Id plus the service message; on failure it gets
        // only the service message, tagged "400" inside a 200 response.
        return r.Success
            ? Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message))
            : Ok(Envelope.Fail(r.Message, "400"));
    }

    /// <summary>
    /// The long constraint means a non-numeric id never matches this route, so the action is not
    /// reached.
    /// </summary>
    [HttpPost("api/transportcancellations/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleCancellation(long id)
    {
        // The service reports only true or false, so the failure text sent back is fixed and gives
        // no reason.
        var ok = await _service.ToggleCancellation(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle cancellation", "400"));
    }

    /// <summary>
    /// Deletion uses HTTP DELETE on the same id path that the toggle extends with /toggleactive.
    /// </summary>
    [HttpDelete("api/transportcancellations/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteCancellation(long id)
    {
        var ok = await _service.DeleteCancellation(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete cancellation", "400"));
    }
    #endregion

    #region Modality
    /// <summary>
    /// Same shape as the cancellation list: a missing body sends product 0 and all rows, active or
    /// not, to GetModalities.
    /// </summary>
    [HttpPost("api/transportmodalities/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportModalityDTO>>>> ListModalities(
        [FromBody] ListTransportTabRequest? body)
    {
        var items = await _service.GetModalities(body?.TransportMasterId ?? 0, body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransportModalityDTO>>(items));
    }

    [HttpPost("api/transportmodalities")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveModality([FromBody] TransportModalityDTO? body)
    {
        // Same success and failure mapping as the cancellation save, with the id taken from the
        // service result.
        var r = await _service.SaveModality(body!);
        return r.Success
            ? Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message))
            : Ok(Envelope.Fail(r.Message, "400"));
    }

    /// <summary>
    /// The route id must parse as a long; the service alone decides whether the flip succeeds.
    /// </summary>
    [HttpPost("api/transportmodalities/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleModality(long id)
    {
        var ok = await _service.ToggleModality(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle modality", "400"));
    }

    [HttpDelete("api/transportmodalities/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteModality(long id)
    {
        var ok = await _service.DeleteModality(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete modality", "400"));
    }
    #endregion

    #region Stop Sales
    /// <summary>
    /// Stop-sales periods follow the same list contract, filtered by product and optional
    /// active-only flag.
    /// </summary>
    [HttpPost("api/transportstopsales/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportStopSalesDTO>>>> ListStopSales(
        [FromBody] ListTransportTabRequest? body)
    {
        var items = await _service.GetStopSales(body?.TransportMasterId ?? 0, body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransportStopSalesDTO>>(items));
    }

    [HttpPost("api/transportstopsales")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveStopSales([FromBody] TransportStopSalesDTO? body)
    {
        // Same save flow; any checks on the period's content happen in the service.
        var r = await _service.SaveStopSales(body!);
        return r.Success
            ? Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message))
            : Ok(Envelope.Fail(r.Message, "400"));
    }

    [HttpPost("api/transportstopsales/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleStopSales(long id)
    {
        var ok = await _service.ToggleStopSales(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle stop sales", "400"));
    }

    /// <summary>
    /// A false return from the service becomes a failure envelope with a fixed message.
    /// </summary>
    [HttpDelete("api/transportstopsales/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteStopSales(long id)
    {
        var ok = await _service.DeleteStopSales(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete stop sales", "400"));
    }
    #endregion

    #region Prices
    /// <summary>
    /// Price listing uses the same body defaults as the other tabs.
    /// </summary>
    [HttpPost("api/transportprices/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportPriceDTO>>>> ListPrices(
        [FromBody] ListTransportTabRequest? body)
    {
        var items = await _service.GetPrices(body?.TransportMasterId ?? 0, body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransportPriceDTO>>(items));
    }

    [HttpPost("api/transportprices")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SavePrice([FromBody] TransportPriceDTO? body)
    {
        // Same save mapping: the client receives the new or existing id only when Success is true.
        var r = await _service.SavePrice(body!);
        return r.Success
            ? Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message))
            : Ok(Envelope.Fail(r.Message, "400"));
    }

    [HttpPost("api/transportprices/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> TogglePrice(long id)
    {
        var ok = await _service.TogglePrice(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle price", "400"));
    }

    [HttpDelete("api/transportprices/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeletePrice(long id)
    {
        var ok = await _service.DeletePrice(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete price", "400"));
    }
    #endregion

    #region Itineraries
    /// <summary>
    /// Itinerary listing follows the same filter defaults as the other tabs.
    /// </summary>
    [HttpPost("api/transportitineraries/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportItineraryDTO>>>> ListItineraries(
        [FromBody] ListTransportTabRequest? body)
    {
        var items = await _service.GetItineraries(body?.TransportMasterId ?? 0, body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<TransportItineraryDTO>>(items));
    }

    [HttpPost("api/transportitineraries")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveItinerary([FromBody] TransportItineraryDTO? body)
    {
        // Same save flow as the other tabs; only SaveItinerary differs.
        var r = await _service.SaveItinerary(body!);
        return r.Success
            ? Ok(Envelope.Ok(new SaveResultLong { Id = r.Id }, r.Message))
            : Ok(Envelope.Fail(r.Message, "400"));
    }

    [HttpPost("api/transportitineraries/{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleItinerary(long id)
    {
        var ok = await _service.ToggleItinerary(id);
        return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle itinerary", "400"));
    }

    [HttpDelete("api/transportitineraries/{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteItinerary(long id)
    {
        // The last tab's delete, following the same bool-to-envelope mapping as every other toggle
        // and delete here.
        var ok = await _service.DeleteItinerary(id);
        return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete itinerary", "400"));
    }
    #endregion
}
