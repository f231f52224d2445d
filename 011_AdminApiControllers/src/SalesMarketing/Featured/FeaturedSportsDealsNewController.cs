/*
 * Exposes list, get-by-id, save, toggle and delete endpoints for the newer featured sports deal
 * records. Each is a thin pass-through to the injected service, whose result is wrapped in
 * Envelope.Ok and returned with status 200. No user or branch information is passed to the service
 * from here.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.Services.FeaturedSportsDealsNew;
using Admin.DTO;
using Admin.Models.Common;

namespace AdminApi.Controllers.SalesMarketing.Featured {
    [ApiController]
    [Route("api/cms/featuredsportsdealsnew")]
    [Authorize]
    public class FeaturedSportsDealsNewController : ControllerBase {
        private readonly IFeaturedSportsDealNewService _service;

        public FeaturedSportsDealsNewController(IFeaturedSportsDealNewService service) {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FeaturedSportsDealNewDTO>>>> List() {
            var rows = await _service.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<FeaturedSportsDealNewDTO>>(rows));
        }

        /// <summary>
        /// Reading a single deal is a POST, not a GET. The long constraint stops this route from
        /// also matching the literal list and save paths.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<FeaturedSportsDealNewDTO>>> GetById(long id) {
            var row = await _service.GetById(id);
            return Ok(Envelope.Ok(row));
        }

        /// <summary>
        /// The request body goes to the service as bound, with no checks in this action.
        /// </summary>
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<FeaturedSportsDealNewSaveResult>>> Save([FromBody] FeaturedSportsDealNewSaveRequest body) {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<FeaturedSportsDealNewSaveResult>>> Toggle(long id) {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<FeaturedSportsDealNewSaveResult>>> Delete(long id) {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
