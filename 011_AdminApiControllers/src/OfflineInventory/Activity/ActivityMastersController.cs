/*
 * Exposes HTTP endpoints that let signed-in callers list, save, switch on or off and delete eight
 * kinds of activity reference lists. Each action forwards straight to the injected service and
 * wraps what comes back in the shared envelope. List actions read an optional body; save actions
 * pass the body through and return only the new or existing Id. Toggle and delete actions take a
 * numeric id from the route and turn the service's bool into a fixed message. Every outcome,
 * failures included, goes out through Ok, so callers must read the envelope's success flag rather
 * than the HTTP status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.ActivityMasters;
using Admin.Services.ActivityMasters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Activity
{
    /// <summary>
    /// Activity master CRUD endpoints backed by <see cref="IActivityMastersService"/>.
    /// </summary>
    [ApiController]
    [Authorize]
    public class ActivityMastersController : ControllerBase
    {
        /// <summary>
        /// The only state the controller holds; it is supplied once per controller instance and
        /// shared by every action below.
        /// </summary>
        private readonly IActivityMastersService _service;
        /// <summary>
        /// The service comes in through ASP.NET Core dependency injection, so a registration for
        /// IActivityMastersService must exist or the controller cannot be built.
        /// </summary>
        public ActivityMastersController(IActivityMastersService service) { _service = service; }

        // --- Features ---

        [HttpPost("api/activityfeatures/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<ActivityFeatureMasterDTO>>>> ListFeatures([FromBody] ListActivityMasterRequest? body)
        {
            // A null body makes body?.OnlyActive null, and the ?? turns that into false. A request
            // with {"OnlyActive": true} passes true, so the service alone decides what the flag
            // filters.
            var rows = await _service.GetFeatures(body?.OnlyActive ?? false);
            // The explicit type argument fixes the envelope's data type to IReadOnlyList, matching
            // the declared ActionResult type whatever concrete list the service returns.
            return Ok(Envelope.Ok<IReadOnlyList<ActivityFeatureMasterDTO>>(rows));
        }

        /// <summary>
        /// One POST route on the collection path serves every feature save. Whether a call inserts
        /// or updates is decided inside the service, not here.
        /// </summary>
        [HttpPost("api/activityfeatures")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveFeature([FromBody] ActivityFeatureMasterDTO? body)
        {
            // The body is nullable and is passed on without a check, so a null or incomplete body
            // is judged only by the service's result.
            var result = await _service.SaveFeature(body);
            // A failed save still answers HTTP 200. The payload is an ApiResponse<object?>, so
            // its data type differs from the declared SaveResultLong, and its message is the
            // service's own text.
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            // Only Id is copied into a fresh SaveResultLong, so no other member of the service
            // result reaches the data part of the reply. For example, a result with Id 42 yields
            // data {Id: 42}.
            var safe = new SaveResultLong { Id = result.Id };
            // The service message travels beside the data, so a successful save can still carry
            // text such as a created or updated note from the service.
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        /// <summary>
        /// The {id:long} constraint means a non-numeric or out-of-range id never matches this
        /// route, so the action is not reached. The toggle takes no body; the service decides the
        /// new state from the stored row.
        /// </summary>
        [HttpPost("api/activityfeatures/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleFeature(long id)
        {
            // The service reports only true or false, so the reply cannot say why a toggle failed,
            // whether the id was unknown or the write failed.
            var ok = await _service.ToggleFeature(id);
            // Failure uses a fixed message and, like every branch here, HTTP 200 rather than an
            // error status.
            if (!ok) return Ok(Envelope.Fail("Failed to toggle feature"));
            return Ok(Envelope.Ok("Toggled"));
        }

        /// <summary>
        /// Delete uses the DELETE verb with the same long constraint, so its path matches the
        /// toggle's base but the verbs keep them apart.
        /// </summary>
        [HttpDelete("api/activityfeatures/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteFeature(long id)
        {
            var ok = await _service.DeleteFeature(id);
            // A false from the service gives a fixed failure message; a missing row and a failed
            // delete look the same to the caller.
            if (!ok) return Ok(Envelope.Fail("Failed to delete feature"));
            return Ok(Envelope.Ok("Deleted"));
        }

        // --- Age ranges ---

        [HttpPost("api/activityageranges/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<AgeRangeMasterDTO>>>> ListAgeRanges([FromBody] ListActivityMasterRequest? body)
        {
            // Same default as the feature list: no body means false is passed.
            var rows = await _service.GetAgeRanges(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<AgeRangeMasterDTO>>(rows));
        }

        /// <summary>
        /// Age ranges get only list and save endpoints in this controller; there is no toggle or
        /// delete route for them.
        /// </summary>
        [HttpPost("api/activityageranges")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveAgeRange([FromBody] AgeRangeMasterDTO? body)
        {
            var result = await _service.SaveAgeRange(body);
            // Failure path matches the feature save: HTTP 200, object-typed payload, service
            // message.
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            // As with features, only the Id is copied out of the service result.
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        // --- Tour categories ---

        [HttpPost("api/tourcategories/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TourCategoryMasterDTO>>>> ListTourCategories([FromBody] ListActivityMasterRequest? body)
        {
            // From here on every list action applies the same null-body default of false before
            // calling the service.
            var rows = await _service.GetTourCategories(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TourCategoryMasterDTO>>(rows));
        }

        [HttpPost("api/tourcategories")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveTourCategory([FromBody] TourCategoryMasterDTO? body)
        {
            // Tour category saves follow the same pattern: body passed unchecked, failure sent as
            // 200 with the service message.
            var result = await _service.SaveTourCategory(body);
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        [HttpPost("api/tourcategories/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleTourCategory(long id)
        {
            // Toggle and delete for each list below each call their own service method, so one
            // list's failure never affects another.
            var ok = await _service.ToggleTourCategory(id);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle tour category"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/tourcategories/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteTourCategory(long id)
        {
            var ok = await _service.DeleteTourCategory(id);
            // The failure text names the list, which is the only way a caller can tell which kind
            // of delete failed.
            if (!ok) return Ok(Envelope.Fail("Failed to delete tour category"));
            return Ok(Envelope.Ok("Deleted"));
        }

        // --- Tour types ---

        [HttpPost("api/tourtypes/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TourTypeMasterDTO>>>> ListTourTypes([FromBody] ListActivityMasterRequest? body)
        {
            // Same OnlyActive default as every other list action.
            var rows = await _service.GetTourTypes(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TourTypeMasterDTO>>(rows));
        }

        [HttpPost("api/tourtypes")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveTourType([FromBody] TourTypeMasterDTO? body)
        {
            var result = await _service.SaveTourType(body);
            // The failure reply keeps the service message word for word.
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        [HttpPost("api/tourtypes/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleTourType(long id)
        {
            var ok = await _service.ToggleTourType(id);
            // Fixed failure text; the bool result carries no reason.
            if (!ok) return Ok(Envelope.Fail("Failed to toggle tour type"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/tourtypes/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteTourType(long id)
        {
            var ok = await _service.DeleteTourType(id);
            // A false result gives the fixed failure message, still with HTTP 200.
            if (!ok) return Ok(Envelope.Fail("Failed to delete tour type"));
            return Ok(Envelope.Ok("Deleted"));
        }

        // --- Tour themes ---

        [HttpPost("api/tourthemes/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TourThemeMasterDTO>>>> ListTourThemes([FromBody] ListActivityMasterRequest? body)
        {
            // Same null-body default of false.
            var rows = await _service.GetTourThemes(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TourThemeMasterDTO>>(rows));
        }

        [HttpPost("api/tourthemes")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveTourTheme([FromBody] TourThemeMasterDTO? body)
        {
            var result = await _service.SaveTourTheme(body);
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            // Only the Id is returned as data, as for every save.
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        [HttpPost("api/tourthemes/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleTourTheme(long id)
        {
            var ok = await _service.ToggleTourTheme(id);
            // Same toggle pattern as the lists above, with its own fixed message.
            if (!ok) return Ok(Envelope.Fail("Failed to toggle tour theme"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/tourthemes/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteTourTheme(long id)
        {
            var ok = await _service.DeleteTourTheme(id);
            // Delete failure is reported only through the envelope.
            if (!ok) return Ok(Envelope.Fail("Failed to delete tour theme"));
            return Ok(Envelope.Ok("Deleted"));
        }

        // --- Tour cities ---

        [HttpPost("api/tourcities/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TourCityMasterDTO>>>> ListTourCities([FromBody] ListActivityMasterRequest? body)
        {
            // Same null-body default of false.
            var rows = await _service.GetTourCities(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TourCityMasterDTO>>(rows));
        }

        [HttpPost("api/tourcities")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveTourCity([FromBody] TourCityMasterDTO? body)
        {
            var result = await _service.SaveTourCity(body);
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            // Data is limited to the Id; the message is passed alongside.
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        [HttpPost("api/tourcities/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleTourCity(long id)
        {
            var ok = await _service.ToggleTourCity(id);
            // The route id reaches the service unchanged; any lookup happens there.
            if (!ok) return Ok(Envelope.Fail("Failed to toggle tour city"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/tourcities/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteTourCity(long id)
        {
            var ok = await _service.DeleteTourCity(id);
            // Fixed delete failure message, HTTP 200.
            if (!ok) return Ok(Envelope.Fail("Failed to delete tour city"));
            return Ok(Envelope.Ok("Deleted"));
        }

        // --- Tour regions ---

        [HttpPost("api/tourregions/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TourRegionMasterDTO>>>> ListTourRegions([FromBody] ListActivityMasterRequest? body)
        {
            // Same null-body default of false.
            var rows = await _service.GetTourRegions(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<TourRegionMasterDTO>>(rows));
        }

        [HttpPost("api/tourregions")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveTourRegion([FromBody] TourRegionMasterDTO? body)
        {
            var result = await _service.SaveTourRegion(body);
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            // Only the Id is copied for the reply.
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        [HttpPost("api/tourregions/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleTourRegion(long id)
        {
            var ok = await _service.ToggleTourRegion(id);
            // The service's bool is the only signal of success.
            if (!ok) return Ok(Envelope.Fail("Failed to toggle tour region"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/tourregions/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteTourRegion(long id)
        {
            var ok = await _service.DeleteTourRegion(id);
            // Failure text names the region list.
            if (!ok) return Ok(Envelope.Fail("Failed to delete tour region"));
            return Ok(Envelope.Ok("Deleted"));
        }

        // --- Theme categories ---

        [HttpPost("api/themecategories/list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<ThemeCategoryMasterDTO>>>> ListThemeCategories([FromBody] ListActivityMasterRequest? body)
        {
            // Same null-body default of false.
            var rows = await _service.GetThemeCategories(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<ThemeCategoryMasterDTO>>(rows));
        }

        [HttpPost("api/themecategories")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> SaveThemeCategory([FromBody] ThemeCategoryMasterDTO? body)
        {
            var result = await _service.SaveThemeCategory(body);
            if (!result.Success) return Ok(Envelope.Fail(result.Message));
            // The last save follows the same Id-only reply.
            var safe = new SaveResultLong { Id = result.Id };
            return Ok(Envelope.Ok<SaveResultLong>(safe, result.Message));
        }

        [HttpPost("api/themecategories/{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object?>>> ToggleThemeCategory(long id)
        {
            var ok = await _service.ToggleThemeCategory(id);
            // Fixed toggle failure message, as for the other lists.
            if (!ok) return Ok(Envelope.Fail("Failed to toggle theme category"));
            return Ok(Envelope.Ok("Toggled"));
        }

        [HttpDelete("api/themecategories/{id:long}")]
        public async Task<ActionResult<ApiResponse<object?>>> DeleteThemeCategory(long id)
        {
            var ok = await _service.DeleteThemeCategory(id);
            // Same delete handling as every list: a fixed message and HTTP 200 either way.
            if (!ok) return Ok(Envelope.Fail("Failed to delete theme category"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
