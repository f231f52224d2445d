/*
 * Groups the cash-on-delivery endpoints: airline rows with their supplier options, delivery time
 * slots, service charges by city and area, and city and area lookups for choosing where a charge
 * applies. Every action is a POST that forwards to one injected service and wraps its answer in an
 * Envelope returned with HTTP 200. Writes pass the caller's user id from ICurrentUserAccessor,
 * which defaults to 0 when there is none. The service's boolean result chooses between an Ok and a
 * Fail envelope, so clients must read the envelope, not the status code, to see that a save or
 * delete failed.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.CashOnDeliverySettings;
using Admin.Services.CashOnDeliverySettings;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Fees
{
    [ApiController]
    [Route("api/cashondeliverysettings")]
    [Authorize]
    public class CashOnDeliverySettingsController : ControllerBase
    {
        private readonly ICashOnDeliverySettingsService _service;
        private readonly ICurrentUserAccessor _current;

        public CashOnDeliverySettingsController(ICashOnDeliverySettingsService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        // --------------------------------------------------
        // Airlines
        // --------------------------------------------------

        [HttpPost("airlines/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CODAirlineRowDTO>>>> AirlineList()
        {
            // No filtering is applied here; the service decides which airline rows come back.
            var data = await _service.GetAirlineRows();
            return Ok(Envelope.Ok<IReadOnlyList<CODAirlineRowDTO>>(data));
        }

        [HttpPost("airlines/suppliers")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<ApiOptionDTO>>>> SupplierOptions()
        {
            var data = await _service.GetSupplierOptions();
            return Ok(Envelope.Ok<IReadOnlyList<ApiOptionDTO>>(data));
        }

        [HttpPost("airlines")]
        public async Task<ActionResult<ApiResponse<object>>> SaveAirlines([FromBody] CODAirlineSaveItemDTO body)
        {
            // Only the user id travels with the body; the controller does not check the body
            // before handing it to SaveAirlineSettings.
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.SaveAirlineSettings(body, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }

        // --------------------------------------------------
        // Time slots
        // --------------------------------------------------

        [HttpPost("timeslots/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CODTimeSlotDTO>>>> TimeSlots()
        {
            // Time slots are listed without filters, and each slot is read back individually
            // through the timeslots/{id} route.
            var data = await _service.GetTimeSlots();
            return Ok(Envelope.Ok<IReadOnlyList<CODTimeSlotDTO>>(data));
        }

        [HttpPost("timeslots/{id:long}")]
        public async Task<ActionResult<ApiResponse<CODTimeSlotDTO>>> TimeSlot(long id)
        {
            var data = await _service.GetTimeSlot(id);
            return Ok(Envelope.Ok(data));
        }

        [HttpPost("timeslots")]
        public async Task<ActionResult<ApiResponse<object>>> SaveTimeSlot([FromBody] TimeSlotRequest body)
        {
            var userId = _current.Current()?.UserId ?? 0;
            // The request is unpacked into its fields, so the service never sees the
            // TimeSlotRequest itself; TimeId is passed along with the times and capacity.
            var ok = await _service.SaveTimeSlot(body.TimeId, body.FromTime, body.ToTime, body.Capacity, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }

        [HttpPost("timeslots/{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteTimeSlot(long id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.DeleteTimeSlot(id, userId);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
        }

        // --------------------------------------------------
        // Service charges
        // --------------------------------------------------

        [HttpPost("servicecharges/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CODServiceChargeDTO>>>> ServiceCharges([FromBody] ServiceChargeListRequest body)
        {
            // A null body or a missing PreviousOnly flag is treated as false.
            var data = await _service.GetServiceCharges(body?.PreviousOnly ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<CODServiceChargeDTO>>(data));
        }

        /// <summary>
        /// A non-numeric id, or one outside int range, fails the route constraint and never reaches
        /// this action.
        /// </summary>
        [HttpPost("servicecharges/{id:int}")]
        public async Task<ActionResult<ApiResponse<CODServiceChargeDTO>>> ServiceCharge(int id)
        {
            var data = await _service.GetServiceCharge(id);
            return Ok(Envelope.Ok(data));
        }

        [HttpPost("servicecharges")]
        public async Task<ActionResult<ApiResponse<object>>> SaveServiceCharge([FromBody] ServiceChargeRequest body)
        {
            var userId = _current.Current()?.UserId ?? 0;
            // The save is keyed by the city and area ids from the body together with the charge
            // amount. No row id is sent, so the service works from CityID and AreaID alone.
            var ok = await _service.SaveServiceCharge(body.CityID, body.AreaID, body.ServiceCharge, userId);
            return ok ? Ok(Envelope.Ok("Saved")) : Ok(Envelope.Fail("Save failed"));
        }

        [HttpPost("servicecharges/{id:long}/delete")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteServiceCharge(long id)
        {
            var userId = _current.Current()?.UserId ?? 0;
            var ok = await _service.DeleteServiceCharge(id, userId);
            return ok ? Ok(Envelope.Ok("Deleted")) : Ok(Envelope.Fail("Delete failed"));
        }

        // --------------------------------------------------
        // Lookups
        // --------------------------------------------------

        [HttpPost("cities")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CODLookupOptionDTO>>>> Cities()
        {
            var data = await _service.GetCities();
            return Ok(Envelope.Ok<IReadOnlyList<CODLookupOptionDTO>>(data));
        }

        /// <summary>
        /// cityId comes from the route, so each request asks the service for the areas of a single
        /// city; the city is chosen from the Cities list first.
        /// </summary>
        [HttpPost("areas/{cityId:int}")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CODLookupOptionDTO>>>> Areas(int cityId)
        {
            var data = await _service.GetAreas(cityId);
            return Ok(Envelope.Ok<IReadOnlyList<CODLookupOptionDTO>>(data));
        }
    }
}
