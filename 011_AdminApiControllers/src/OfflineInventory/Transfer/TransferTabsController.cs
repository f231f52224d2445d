/*
 * Exposes HTTP endpoints for the entries attached to one transfer record, grouped into routes,
 * prices, supplements, stop-sales, cancellation rules, images and waiting charges. Every action
 * passes its input straight to ITransferTabsService and wraps the outcome in the Envelope response
 * shape. Each group has the same four actions: list by parent transfer id, save a DTO, toggle the
 * active flag, and delete by entry id. The image group has only list, save and delete. Every
 * outcome, including a failed save, is sent as HTTP 200, so clients must read the envelope's
 * success flag rather than the status code.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransferTabs;
using Admin.Services.TransferTabs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Transfer
{
    /// <summary>
    /// ApiController makes the framework reject an invalid bound model with a 400 before the action
    /// runs, and Authorize requires an authenticated user for every action. Routes are absolute
    /// attribute templates, so the class name plays no part in the URLs.
    /// </summary>
    [ApiController]
    [Authorize]
    public class TransferTabsController : ControllerBase
    {
        /// <summary>
        /// Sole dependency and the only state the controller holds; all lookups, validation and
        /// persistence happen behind this interface.
        /// </summary>
        private readonly ITransferTabsService _service;

        /// <summary>
        /// The service instance is supplied by dependency injection for each controller instance.
        /// </summary>
        public TransferTabsController(ITransferTabsService service) { _service = service; }

        // ---- Routes ----
        [HttpPost("api/inventorytransfers/{tId:long}/routes")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferRouteDTO>>>> ListRoutes(long tId, [FromBody] ListTransferTabRequest? body)
        {
            // Listing uses POST so the filter can travel in the body, and the body may be omitted.
            // A missing body or a null OnlyActive becomes false, so an empty request for tId 7
            // calls GetRoutes(7, false). A non-numeric tId fails the long constraint, so the route
            // does not match and the action is never reached.
            var data = await _service.GetRoutes(tId, body?.OnlyActive ?? false);
            // The explicit type argument types the envelope as the read-only list interface,
            // matching the ApiResponse type in the action's signature.
            return Ok(Envelope.Ok<IReadOnlyList<TransferRouteDTO>>(data));
        }

        /// <summary>
        /// The save path carries no id. The service works from the body alone and reports the
        /// resulting entry id in its result.
        /// </summary>
        [HttpPost("api/inventorytransfers/routes")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveRoute([FromBody] TransferRouteDTO body)
        {
            var res = await _service.SaveRoute(body);
            // A failed save is returned as an ApiResponse<object?>, still with 200. The
            // null-forgiving Message assumes the service always supplies a message whenever
            // Success is false.
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            // On success only the new or existing id is returned, wrapped in SaveResultLong,
            // together with any message from the service. The saved DTO is not echoed back.
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpPost("api/inventorytransfers/routes/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleRoute(long id)
        {
            // The service's boolean alone picks the envelope. No failure detail is passed through,
            // so every failed toggle returns the same fixed text.
            var ok = await _service.ToggleRoute(id);
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle route"));
        }

        [HttpDelete("api/inventorytransfers/routes/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteRoute(long id)
        {
            // Deletion follows the same boolean pattern as toggling, but it is bound to the HTTP
            // DELETE verb on the same id path.
            var ok = await _service.DeleteRoute(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete route"));
        }

        // ---- Prices ----
        [HttpPost("api/inventorytransfers/{tId:long}/prices")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferPriceDTO>>>> ListPrices(long tId, [FromBody] ListTransferTabRequest? body)
        {
            // Same optional-body rule as routes: with no body, inactive prices are included.
            var data = await _service.GetPrices(tId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TransferPriceDTO>>(data));
        }

        [HttpPost("api/inventorytransfers/prices")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SavePrice([FromBody] TransferPriceDTO body)
        {
            // Price saves share the route save contract: failure returns the service message in a
            // failed envelope, and success returns only the id.
            var res = await _service.SavePrice(body);
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpPost("api/inventorytransfers/prices/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> TogglePrice(long id)
        {
            var ok = await _service.TogglePrice(id);
            // The route, price, supplement, stop-sales, cancellation and waiting-charge groups
            // differ only in their entity name and message text.
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle price"));
        }

        [HttpDelete("api/inventorytransfers/prices/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeletePrice(long id)
        {
            var ok = await _service.DeletePrice(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete price"));
        }

        // ---- Supplements ----
        [HttpPost("api/inventorytransfers/{tId:long}/supplements")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferSupplementDTO>>>> ListSupplements(long tId, [FromBody] ListTransferTabRequest? body)
        {
            // A missing body lists all supplements, including inactive ones.
            var data = await _service.GetSupplements(tId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TransferSupplementDTO>>(data));
        }

        [HttpPost("api/inventorytransfers/supplements")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveSupplement([FromBody] TransferSupplementDTO body)
        {
            var res = await _service.SaveSupplement(body);
            // The null-forgiving Message relies on the service filling Message on every failed
            // supplement save.
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpPost("api/inventorytransfers/supplements/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleSupplement(long id)
        {
            var ok = await _service.ToggleSupplement(id);
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle supplement"));
        }

        [HttpDelete("api/inventorytransfers/supplements/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteSupplement(long id)
        {
            var ok = await _service.DeleteSupplement(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete supplement"));
        }

        // ---- StopSales ----
        [HttpPost("api/inventorytransfers/{tId:long}/stopsales")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferStopSalesDTO>>>> ListStopSales(long tId, [FromBody] ListTransferTabRequest? body)
        {
            // Stop-sales entries are filtered through the same OnlyActive flag, which defaults to
            // false.
            var data = await _service.GetStopSales(tId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TransferStopSalesDTO>>(data));
        }

        [HttpPost("api/inventorytransfers/stopsales")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveStopSales([FromBody] TransferStopSalesDTO body)
        {
            var res = await _service.SaveStopSales(body);
            // A failed stop-sales save still returns 200 with a failed envelope.
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpPost("api/inventorytransfers/stopsales/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleStopSales(long id)
        {
            var ok = await _service.ToggleStopSales(id);
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle stop sales"));
        }

        [HttpDelete("api/inventorytransfers/stopsales/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteStopSales(long id)
        {
            var ok = await _service.DeleteStopSales(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete stop sales"));
        }

        // ---- Cancellation ----
        [HttpPost("api/inventorytransfers/{tId:long}/cancellation")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferCancellationDTO>>>> ListCancellation(long tId, [FromBody] ListTransferTabRequest? body)
        {
            // The request segment is singular "cancellation", while the service method is the
            // plural GetCancellations.
            var data = await _service.GetCancellations(tId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TransferCancellationDTO>>(data));
        }

        [HttpPost("api/inventorytransfers/cancellation")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveCancellation([FromBody] TransferCancellationDTO body)
        {
            var res = await _service.SaveCancellation(body);
            // Cancellation saves return the same id-only success payload as the other groups.
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpPost("api/inventorytransfers/cancellation/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleCancellation(long id)
        {
            var ok = await _service.ToggleCancellation(id);
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle cancellation"));
        }

        [HttpDelete("api/inventorytransfers/cancellation/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteCancellation(long id)
        {
            var ok = await _service.DeleteCancellation(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete cancellation"));
        }

        // ---- Images ----
        [HttpPost("api/inventorytransfers/{tId:long}/images")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferImageDTO>>>> ListImages(long tId)
        {
            // This list takes no body and no active filter, so GetImages receives only the
            // transfer id.
            var data = await _service.GetImages(tId);
            return Ok(Envelope.Ok<IReadOnlyList<TransferImageDTO>>(data));
        }

        [HttpPost("api/inventorytransfers/images")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveImage([FromBody] TransferImageDTO body)
        {
            // Image saves share the id-only SaveResultLong success contract.
            var res = await _service.SaveImage(body);
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpDelete("api/inventorytransfers/images/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteImage(long id)
        {
            // Images can only be deleted, so removal is the only way to take an image out of the
            // list.
            var ok = await _service.DeleteImage(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete image"));
        }

        // ---- WaitingCharge ----
        [HttpPost("api/inventorytransfers/{tId:long}/waitingcharges")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransferWaitingChargeDTO>>>> ListWaitingCharges(long tId, [FromBody] ListTransferTabRequest? body)
        {
            // Waiting charges follow the optional OnlyActive rule, defaulting to all entries.
            var data = await _service.GetWaitingCharges(tId, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TransferWaitingChargeDTO>>(data));
        }

        [HttpPost("api/inventorytransfers/waitingcharges")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveWaitingCharge([FromBody] TransferWaitingChargeDTO body)
        {
            var res = await _service.SaveWaitingCharge(body);
            // As elsewhere, a failed save is reported inside a 200 response carrying the service
            // message.
            if (!res.Success) return Ok(Envelope.Fail(res.Message!));
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.Id }, res.Message));
        }

        [HttpPost("api/inventorytransfers/waitingcharges/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleWaitingCharge(long id)
        {
            // A failed toggle returns the fixed "Failed to toggle waiting charge" text, whatever
            // the cause.
            var ok = await _service.ToggleWaitingCharge(id);
            return ok ? Ok(Envelope.Ok("Toggled")) : Ok(Envelope.Fail("Failed to toggle waiting charge"));
        }

        [HttpDelete("api/inventorytransfers/waitingcharges/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteWaitingCharge(long id)
        {
            // Delete returns a success envelope carrying "Deleted" only when the service reports
            // true, and otherwise a failed envelope, still with status 200.
            var ok = await _service.DeleteWaitingCharge(id);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Failed to delete waiting charge"));
        }
    }
}
