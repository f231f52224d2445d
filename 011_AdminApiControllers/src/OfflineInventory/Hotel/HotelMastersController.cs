/*
 * Maps four hotel master catalogues (facilities, amenities, board types and free-flow tags) onto
 * the same four operations each: list, save, toggle active and delete, all passed straight to one
 * service. There is no controller-level route prefix, so every action carries its full absolute
 * path. List actions read an optional only-active flag from the body. Save actions return the
 * service's id and message, while toggle and delete turn a bare success flag into a fixed message.
 * Failures are still HTTP 200, so clients must read the envelope, not the status code.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.HotelMasters;
using Admin.Services.HotelMasters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AdminApi.Controllers.OfflineInventory.Hotel;

/// <summary>
/// Hotel master catalogues: facilities, amenities, board types, free-flow tags.
///
/// Routes:
///   POST   /api/hotelfacilities/list
///   POST   /api/hotelfacilities
///   POST   /api/hotelfacilities/{id}/toggleactive
///   DELETE /api/hotelfacilities/{id}
///   ...(same pattern for amenities, boardtypes, freeflowtags)
/// </summary>
[ApiController]
[Authorize]
public class HotelMastersController : ControllerBase
{
    /// <summary>
    /// Sole dependency: no current-user accessor is injected here, so no user id goes with these
    /// writes.
    /// </summary>
    private readonly IHotelMastersService _service;

    public HotelMastersController(IHotelMastersService service)
    {
        _service = service;
    }

    // ── Facilities ─────────────────────────────────────────────────────

    [HttpPost("api/hotelfacilities/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<FacilityMasterDTO>>>> ListFacilities([FromBody] ListHotelMasterRequest body)
    {
        // A null body falls to false, so the service is not asked to limit the result to active
        // entries; every list action below follows the same rule.
        var items = await _service.GetFacilities(body?.OnlyActive ?? false);
        // The explicit type argument makes the envelope's payload type IReadOnlyList of the DTO,
        // matching the declared return type whatever list type the service returns.
        return Ok(Envelope.Ok<IReadOnlyList<FacilityMasterDTO>>(items));
    }

    [HttpPost("api/hotelfacilities")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveFacility([FromBody] FacilityMasterDTO body)
    {
        // The service result carries Success, Id and Message, and its Message is forwarded in both
        // the failure and the success envelope.
        var result = await _service.SaveFacility(body);
        // The failure body is an ApiResponse<object> with no SaveResultLong payload; Ok yields an
        // ActionResult, which converts to the declared return type.
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        // Only Id is copied from the service result into the payload.
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    /// <summary>
    /// The int constraint stops ids that are non-numeric or outside the int range at routing,
    /// before this action runs; the same holds for every toggle and delete route here.
    /// </summary>
    [HttpPost("api/hotelfacilities/{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleFacility(int id)
    {
        // The reply reports only success or a fixed failure text, never the resulting active
        // state.
        var success = await _service.ToggleFacility(id);
        if (!success) return Ok(Envelope.Fail("Failed to toggle facility"));
        return Ok(Envelope.Ok("Toggled"));
    }

    /// <summary>
    /// The only verb here other than POST: HTTP DELETE on the catalogue path with the id appended.
    /// </summary>
    [HttpDelete("api/hotelfacilities/{id:int}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteFacility(int id)
    {
        // Any false result from the service is reported with this one fixed message.
        var success = await _service.DeleteFacility(id);
        if (!success) return Ok(Envelope.Fail("Failed to delete facility"));
        return Ok(Envelope.Ok("Deleted"));
    }

    // ── Amenities ──────────────────────────────────────────────────────

    [HttpPost("api/hotelamenities/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AmenitiesMasterDTO>>>> ListAmenities([FromBody] ListHotelMasterRequest body)
    {
        // Same null-body default as facilities: false unless the body sets the flag.
        var items = await _service.GetAmenities(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<AmenitiesMasterDTO>>(items));
    }

    [HttpPost("api/hotelamenities")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveAmenity([FromBody] AmenitiesMasterDTO body)
    {
        // The service result is handled exactly as in the facility save.
        var result = await _service.SaveAmenity(body);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpPost("api/hotelamenities/{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleAmenity(int id)
    {
        var success = await _service.ToggleAmenity(id);
        if (!success) return Ok(Envelope.Fail("Failed to toggle amenity"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/hotelamenities/{id:int}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteAmenity(int id)
    {
        var success = await _service.DeleteAmenity(id);
        if (!success) return Ok(Envelope.Fail("Failed to delete amenity"));
        return Ok(Envelope.Ok("Deleted"));
    }

    // ── Board types (meal plan types) ──────────────────────────────────

    [HttpPost("api/hotelboardtypes/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<MealPlanTypeMasterDTO>>>> ListBoardTypes([FromBody] ListHotelMasterRequest body)
    {
        // Board types map to the service's meal plan type methods; only the names differ between
        // the route and the service.
        var items = await _service.GetMealPlanTypes(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<MealPlanTypeMasterDTO>>(items));
    }

    [HttpPost("api/hotelboardtypes")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveBoardType([FromBody] MealPlanTypeMasterDTO body)
    {
        // A failed save returns the service's own message rather than a fixed text.
        var result = await _service.SaveMealPlanType(body);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpPost("api/hotelboardtypes/{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleBoardType(int id)
    {
        // Like the other toggles, the reply carries no state, only the outcome.
        var success = await _service.ToggleMealPlanType(id);
        if (!success) return Ok(Envelope.Fail("Failed to toggle board type"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/hotelboardtypes/{id:int}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteBoardType(int id)
    {
        var success = await _service.DeleteMealPlanType(id);
        if (!success) return Ok(Envelope.Fail("Failed to delete board type"));
        return Ok(Envelope.Ok("Deleted"));
    }

    // ── Free flow tags ─────────────────────────────────────────────────

    [HttpPost("api/hotelfreeflowtags/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<FreeFlowTagMasterDTO>>>> ListTags([FromBody] ListHotelMasterRequest body)
    {
        // Tags follow the same list rule: a null body lists without the active-only restriction.
        var items = await _service.GetFreeFlowTags(body?.OnlyActive ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<FreeFlowTagMasterDTO>>(items));
    }

    [HttpPost("api/hotelfreeflowtags")]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveTag([FromBody] FreeFlowTagMasterDTO body)
    {
        // The tag save returns the service's Id and Message just as the other catalogue saves do.
        var result = await _service.SaveFreeFlowTag(body);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        return Ok(Envelope.Ok(new SaveResultLong { Id = result.Id }, result.Message));
    }

    [HttpPost("api/hotelfreeflowtags/{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> ToggleTag(int id)
    {
        var success = await _service.ToggleFreeFlowTag(id);
        if (!success) return Ok(Envelope.Fail("Failed to toggle tag"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("api/hotelfreeflowtags/{id:int}")]
    public async Task<ActionResult<ApiResponse<object>>> DeleteTag(int id)
    {
        // A false result yields the fixed tag failure text; a true one yields "Deleted".
        var success = await _service.DeleteFreeFlowTag(id);
        if (!success) return Ok(Envelope.Fail("Failed to delete tag"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
