/*
 * Exposes one hotel's inventory tabs over HTTP by passing each request straight to the injected
 * hotel-tabs service and wrapping its answer in the shared response envelope. Every tab follows
 * the same four-route pattern: a list POST that takes a hotel id and an optional active-only flag,
 * a save POST that forwards the whole DTO, a toggle POST and a DELETE that take a numeric id. The
 * only state is the service reference, so the actions need no call order. Service failures are
 * reported inside the envelope with HTTP 200, never as error status codes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.HotelTabs;
using Admin.Services.HotelTabs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Hotel
{
    /// <summary>
    /// [Authorize] on the class covers every action, so an unauthenticated request is rejected by
    /// the authorization middleware before any action or service call runs.
    /// </summary>
    [ApiController]
    [Authorize]
    public class HotelTabsController : ControllerBase
    {
        /// <summary>
        /// The only member state; every action reads it and none replaces it, so one request's
        /// calls cannot affect another's through this controller.
        /// </summary>
        private readonly IHotelTabsService _service;
        /// <summary>
        /// The service arrives through dependency injection; the controller does no validation or
        /// mapping of its own, so all inventory rules live behind this interface.
        /// </summary>
        public HotelTabsController(IHotelTabsService service)
        {
            _service = service;
        }

        /// <summary>
        /// Lists use POST with a JSON body rather than GET with query parameters, so clients must
        /// send a body carrying the hotel id and the optional active flag.
        /// </summary>
        [HttpPost("api/hotelrooms/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelRoomDTO>>>> ListRooms([FromBody] ListHotelTabRequest body)
        {
            // A null body falls back to hotel id 0 and OnlyActive false; for example a request
            // whose body is the JSON literal null calls GetRooms(0, false), and what that returns
            // is up to the service.
            var rows = await _service.GetRooms(body?.HotelMasterId ?? 0L, body?.OnlyActive ?? false);
            // The explicit type argument makes the envelope's data type the read-only list that
            // the action signature declares.
            return Ok(Envelope.Ok<IReadOnlyList<HotelRoomDTO>>(rows));
        }

        [HttpPost("api/hotelrooms")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveRoom([FromBody] HotelRoomDTO body)
        {
            // The DTO is forwarded unchanged, possibly null; any required-field checks happen in
            // the service, which reports them through Success and Message.
            var result = await _service.SaveRoom(body);
            // A failed save still returns HTTP 200, so clients must read the envelope's success
            // flag, not the status code; the failure envelope is object-typed, so the declared
            // SaveResultLong type only describes the success reply.
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            // On success the service's Id and Message both go back to the caller, for example Id
            // 42 with the service's message becomes a SaveResultLong whose Id is 42.
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        /// <summary>
        /// The {id:long} constraint means a non-numeric id never reaches this action; routing
        /// treats it as an unmatched URL instead.
        /// </summary>
        [HttpPost("api/hotelrooms/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleRoom(long id)
        {
            // The service reports only true or false, so a missing room and any other failure
            // produce the same fixed failure text.
            var ok = await _service.ToggleRoom(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle room"));
            return Ok(Envelope.Ok("Toggled"));
        }

        /// <summary>
        /// Deletion uses the DELETE verb on the same path shape as save, keyed only by id with no
        /// hotel id, so the service alone decides which hotel the record belongs to.
        /// </summary>
        [HttpDelete("api/hotelrooms/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteRoom(long id)
        {
            // As with toggling, false maps to one generic failure message and true to a fixed
            // confirmation text.
            var ok = await _service.DeleteRoom(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete room"));
            return Ok(Envelope.Ok("Deleted"));
        }

        [HttpPost("api/hotelimages/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelImageDTO>>>> ListImages([FromBody] ListHotelTabRequest body)
        {
            // Images are listed without the OnlyActive flag, so a client's active-only request is
            // ignored here and the service receives just the hotel id.
            var rows = await _service.GetImages(body?.HotelMasterId ?? 0L);
            return Ok(Envelope.Ok<IReadOnlyList<HotelImageDTO>>(rows));
        }

        [HttpPost("api/hotelimages")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveImage([FromBody] HotelImageDTO body)
        {
            // Same save contract as rooms: the service result's Success, Message and Id decide the
            // envelope.
            var result = await _service.SaveImage(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hotelimages/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleImage(long id)
        {
            // Image toggling mirrors rooms; the text differs only in naming the image tab.
            var ok = await _service.ToggleImage(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle image"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hotelimages/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteImage(long id)
        {
            // A false result becomes a failure envelope with HTTP 200, like every other delete.
            var ok = await _service.DeleteImage(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete image"));
            return Ok(Envelope.Ok("Deleted"));
        }

        [HttpPost("api/hotelseasons/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelSeasonDTO>>>> ListSeasons([FromBody] ListHotelTabRequest body)
        {
            // Seasons honour both the hotel id and the active-only flag, with the same null-body
            // fallback to 0 and false.
            var rows = await _service.GetSeasons(body?.HotelMasterId ?? 0L, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<HotelSeasonDTO>>(rows));
        }

        [HttpPost("api/hotelseasons")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveSeason([FromBody] HotelSeasonDTO body)
        {
            // The season DTO goes to the service unchanged; any date or overlap checks are the
            // service's concern.
            var result = await _service.SaveSeason(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hotelseasons/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleSeason(long id)
        {
            // Only a boolean comes back, so the caller cannot tell from the reply whether the
            // season is now active or inactive.
            var ok = await _service.ToggleSeason(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle season"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hotelseasons/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteSeason(long id)
        {
            var ok = await _service.DeleteSeason(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete season"));
            return Ok(Envelope.Ok("Deleted"));
        }

        [HttpPost("api/hotelcancellations/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelCancellationDTO>>>> ListCancellations([FromBody] ListHotelTabRequest body)
        {
            // Cancellation rules are filtered by hotel and the optional active flag exactly as
            // rooms are.
            var rows = await _service.GetCancellations(body?.HotelMasterId ?? 0L, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<HotelCancellationDTO>>(rows));
        }

        [HttpPost("api/hotelcancellations")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveCancellation([FromBody] HotelCancellationDTO body)
        {
            // A rejected cancellation rule returns the service's own message so the client can
            // show why it failed.
            var result = await _service.SaveCancellation(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hotelcancellations/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleCancellation(long id)
        {
            var ok = await _service.ToggleCancellation(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle cancellation"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hotelcancellations/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteCancellation(long id)
        {
            var ok = await _service.DeleteCancellation(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete cancellation"));
            return Ok(Envelope.Ok("Deleted"));
        }

        [HttpPost("api/hotelmealplans/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelMealPlanDTO>>>> ListMealPlans([FromBody] ListHotelTabRequest body)
        {
            // Meal plans pass both filters, unlike images and guest age ranges.
            var rows = await _service.GetMealPlans(body?.HotelMasterId ?? 0L, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<HotelMealPlanDTO>>(rows));
        }

        [HttpPost("api/hotelmealplans")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveMealPlan([FromBody] HotelMealPlanDTO body)
        {
            // Success echoes the saved meal plan's Id back to the caller in a SaveResultLong.
            var result = await _service.SaveMealPlan(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hotelmealplans/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleMealPlan(long id)
        {
            var ok = await _service.ToggleMealPlan(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle meal plan"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hotelmealplans/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteMealPlan(long id)
        {
            var ok = await _service.DeleteMealPlan(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete meal plan"));
            return Ok(Envelope.Ok("Deleted"));
        }

        /// <summary>
        /// This route takes no body and no hotel id, so it returns the same meal plan type list for
        /// every hotel; it is still a POST like the other reads.
        /// </summary>
        [HttpPost("api/hotelmealplantypes")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelMealPlanTypeOption>>>> ListMealPlanTypes()
        {
            // The service supplies the option list, which clients can use to fill the meal plan
            // type choice when saving a meal plan.
            var rows = await _service.GetMealPlanTypes();
            return Ok(Envelope.Ok<IReadOnlyList<HotelMealPlanTypeOption>>(rows));
        }

        [HttpPost("api/hotelsalesstops/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelSalesStopDTO>>>> ListSalesStops([FromBody] ListHotelTabRequest body)
        {
            // Sales stops are filtered by hotel and the optional active flag.
            var rows = await _service.GetSalesStops(body?.HotelMasterId ?? 0L, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<HotelSalesStopDTO>>(rows));
        }

        [HttpPost("api/hotelsalesstops")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveSalesStop([FromBody] HotelSalesStopDTO body)
        {
            // The service alone decides whether the sales stop is accepted; its message is relayed
            // either way.
            var result = await _service.SaveSalesStop(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hotelsalesstops/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleSalesStop(long id)
        {
            // Toggling a sales stop flips its active state through the service, reported only as
            // success or failure.
            var ok = await _service.ToggleSalesStop(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle sales stop"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hotelsalesstops/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteSalesStop(long id)
        {
            var ok = await _service.DeleteSalesStop(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete sales stop"));
            return Ok(Envelope.Ok("Deleted"));
        }

        [HttpPost("api/hotelpaxageranges/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelPaxAgeRangeDTO>>>> ListPaxAge([FromBody] ListHotelTabRequest body)
        {
            // Guest age ranges, like images, ignore OnlyActive and pass only the hotel id, with 0
            // used when the body is null.
            var rows = await _service.GetPaxAgeRanges(body?.HotelMasterId ?? 0L);
            return Ok(Envelope.Ok<IReadOnlyList<HotelPaxAgeRangeDTO>>(rows));
        }

        [HttpPost("api/hotelpaxageranges")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SavePaxAge([FromBody] HotelPaxAgeRangeDTO body)
        {
            // The action name is shortened, but it calls the service's SavePaxAgeRange and keeps
            // the standard save contract.
            var result = await _service.SavePaxAgeRange(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hotelpaxageranges/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> TogglePaxAge(long id)
        {
            // Failure text names the pax age range tab; the success text is the same fixed
            // confirmation used by every toggle.
            var ok = await _service.TogglePaxAgeRange(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle pax age range"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hotelpaxageranges/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeletePaxAge(long id)
        {
            var ok = await _service.DeletePaxAgeRange(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete pax age range"));
            return Ok(Envelope.Ok("Deleted"));
        }

        [HttpPost("api/hoteloffers/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<HotelOfferDTO>>>> ListOffers([FromBody] ListHotelTabRequest body)
        {
            // Offers use the full filter pair, the last of the tabs that honour OnlyActive.
            var rows = await _service.GetOffers(body?.HotelMasterId ?? 0L, body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<HotelOfferDTO>>(rows));
        }

        [HttpPost("api/hoteloffers")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveOffer([FromBody] HotelOfferDTO body)
        {
            // A failed offer save returns the service message in a failure envelope with HTTP 200.
            var result = await _service.SaveOffer(body);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message));
            return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
        }

        [HttpPost("api/hoteloffers/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleOffer(long id)
        {
            // As with every toggle, only the boolean outcome reaches the client.
            var ok = await _service.ToggleOffer(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to toggle offer"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/hoteloffers/{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> DeleteOffer(long id)
        {
            // Offer deletion closes the repeated pattern: a false result becomes a failure
            // envelope with a fixed message, true a fixed confirmation.
            var ok = await _service.DeleteOffer(id);
            if (!ok)
                return Ok(Envelope.Fail("Failed to delete offer"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
