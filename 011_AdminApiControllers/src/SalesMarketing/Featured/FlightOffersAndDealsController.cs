/*
 * Exposes list, get-by-id, save and delete endpoints for flight offers. Each passes the request to
 * the injected service and wraps the result in Envelope.Ok with status 200. There is no toggle
 * endpoint in this controller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.Models.Requests.FlightOffersAndDeals;
using Admin.Services.FlightOfferDeals;
using Admin.DTO;
using Admin.Models.Common;

namespace AdminApi.Controllers.SalesMarketing.Featured {
    [ApiController]
    [Route("api/offers/flightoffersanddeals")]
    [Authorize]
    public class FlightOffersAndDealsController : ControllerBase {
        private readonly IFlightOfferDealService _service;

        public FlightOffersAndDealsController(IFlightOfferDealService service) {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FlightOfferDealDTO>>>> List([FromBody] ListFlightOffersAndDealsRequest? body) {
            // SubDomineId is the only list filter, and a missing body passes null to the service.
            var rows = await _service.GetAll(body?.SubDomineId);
            return Ok(Envelope.Ok<IReadOnlyList<FlightOfferDealDTO>>(rows));
        }

        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<FlightOfferDealDTO>>> GetById(int id) {
            var row = await _service.GetById(id);
            return Ok(Envelope.Ok(row));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<FlightOfferDealSaveResult>>> Save([FromBody] FlightOfferDealSaveRequest body) {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>
        /// Save and Delete share FlightOfferDealSaveResult as their response payload.
        /// </summary>
        [HttpDelete("{id:int}")]
        public async Task<ActionResult<ApiResponse<FlightOfferDealSaveResult>>> Delete(int id) {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
