/*
 * Exposes HTTP endpoints for featured hotel deals and hands each request straight to the injected
 * deal service, wrapping whatever it returns in an Envelope.Ok response with status 200. The two
 * reads, list and get-by-id, also pass the current user's IATABranchId so the service can scope
 * its results. Save, toggle and delete pass only the request body or id. Regions returns the
 * options a client can send back as the Region filter when listing. Exceptions from the service
 * are not caught here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.Models.Requests.FeaturedHotelDeals;
using Admin.Services.FeaturedHotelDeals;
using AdminApi.Auth;
using Admin.DTO;
using Admin.Models.Common;

namespace AdminApi.Controllers.SalesMarketing.Featured {
    [ApiController]
    [Route("api/cms/featuredhoteldeals")]
    [Authorize]
    public class FeaturedHotelDealsController : ControllerBase {
        private readonly IFeaturedHotelDealService _service;
        /// <summary>
        /// Resolves the signed-in user on each call; when Current() returns null, the
        /// null-conditional passes a null branch id on instead of throwing.
        /// </summary>
        private readonly ICurrentUserAccessor _current;

        public FeaturedHotelDealsController(IFeaturedHotelDealService service, ICurrentUserAccessor current) {
            _service = service;
            _current = current;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedHotelDealDTO>>>> List([FromBody] ListFeaturedHotelDealsRequest? body) {
            var rows = await _service.GetAll(body?.Region, _current.Current()?.IATABranchId);
            return Ok(Envelope.Ok<IReadOnlyList<FeaturedHotelDealDTO>>(rows));
        }

        /// <summary>
        /// The long constraint keeps the literal segments list, regions and save from matching this
        /// route, and a non-numeric id matches no action at all.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<FeaturedHotelDealDTO>>> GetById(long id) {
            var row = await _service.GetById(id, _current.Current()?.IATABranchId);
            return Ok(Envelope.Ok(row));
        }

        [HttpPost("regions")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedDealsRegionOption>>>> Regions() {
            var regions = await _service.GetRegions();
            return Ok(Envelope.Ok<IReadOnlyList<FeaturedDealsRegionOption>>(regions));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<FeaturedHotelDealSaveResult>>> Save([FromBody] FeaturedHotelDealSaveRequest body) {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<FeaturedHotelDealSaveResult>>> Toggle(long id) {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<FeaturedHotelDealSaveResult>>> Delete(long id) {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
