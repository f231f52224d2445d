/*
 * Serves flight-and-hotel cross-selling entries through the injected service. It supports listing,
 * fetching one entry's detail, searching hotels by city code, saving, toggling and deleting, and
 * every result is wrapped in Envelope.Ok with status 200. List returns FlightHotelCrossSellingDTO
 * rows, while GetById returns a separate FlightHotelCrossSellingDetailDTO. The hotel search
 * returns CrossSellingHotelOption rows for a given city code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.Models.Requests.FlightHotelCrossSelling;
using Admin.Services.FlightHotelCrossSelling;
using Admin.DTO;
using Admin.Models.Common;

namespace AdminApi.Controllers.SalesMarketing.Featured {
    [ApiController]
    [Route("api/offers/flighthotelcrossselling")]
    [Authorize]
    public class FlightHotelCrossSellingController : ControllerBase {
        private readonly IFlightHotelCrossSellingService _service;

        public FlightHotelCrossSellingController(IFlightHotelCrossSellingService service) {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FlightHotelCrossSellingDTO>>>> List() {
            var rows = await _service.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<FlightHotelCrossSellingDTO>>(rows));
        }

        /// <summary>
        /// Ids here are int, not the long ids of the featured deal controllers, so an id beyond the
        /// int range fails the route constraint and no action is matched.
        /// </summary>
        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<FlightHotelCrossSellingDetailDTO>>> GetById(int id) {
            var row = await _service.GetById(id);
            return Ok(Envelope.Ok(row));
        }

        [HttpPost("hotelsearch")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CrossSellingHotelOption>>>> HotelSearch([FromBody] HotelSearchRequest? body) {
            // A missing body or a missing city code becomes an empty string, so the service never
            // receives null as its city code.
            var rows = await _service.SearchHotels(body?.CityCode ?? string.Empty);
            return Ok(Envelope.Ok<IReadOnlyList<CrossSellingHotelOption>>(rows));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<FlightHotelCrossSellingSaveResult>>> Save([FromBody] FlightHotelCrossSellingSaveRequest body) {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("{id:int}/toggle")]
        public async Task<ActionResult<ApiResponse<FlightHotelCrossSellingSaveResult>>> Toggle(int id) {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpDelete("{id:int}")]
        public async Task<ActionResult<ApiResponse<FlightHotelCrossSellingSaveResult>>> Delete(int id) {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
