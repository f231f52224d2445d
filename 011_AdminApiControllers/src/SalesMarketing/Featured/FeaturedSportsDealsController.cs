/*
 * Exposes list, toggle and delete endpoints for featured sports deals, each forwarding to the
 * injected service and wrapping its result in an Envelope.Ok response with status 200. No endpoint
 * here creates, edits or fetches a single deal, and exceptions from the service are not caught.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.Services.FeaturedSportsDeals;
using Admin.DTO;
using Admin.Models.Common;

namespace AdminApi.Controllers.SalesMarketing.Featured {
    [ApiController]
    [Route("api/cms/featuredsportsdeals")]
    [Authorize]
    public class FeaturedSportsDealsController : ControllerBase {
        private readonly IFeaturedSportsDealService _service;

        public FeaturedSportsDealsController(IFeaturedSportsDealService service) {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedSportsDealDTO>>>> List() {
            var rows = await _service.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<FeaturedSportsDealDTO>>(rows));
        }

        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<FeaturedSportsDealActionResult>>> Toggle(long id) {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>
        /// Deletion uses HTTP DELETE while every other action here is a POST, so clients must
        /// switch verbs for this call.
        /// </summary>
        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<FeaturedSportsDealActionResult>>> Delete(long id) {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
