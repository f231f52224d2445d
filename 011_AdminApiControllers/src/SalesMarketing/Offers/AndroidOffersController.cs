/*
 * Backs the mobile app offer screens with list, read, save, toggle and delete endpoints over
 * IAndroidOfferService. Unlike the supplier controllers, it takes no current-user accessor, so no
 * user id reaches the service. It also never builds a failure envelope: whatever
 * MobileOfferSaveResult the service returns is wrapped as success, and callers must look inside
 * that result for the outcome.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.AndroidOffers;
using Admin.Services.AndroidOffers;

namespace AdminApi.Controllers.SalesMarketing.Offers
{
    [ApiController]
    [Route("api/offers/androidoffers")]
    [Authorize]
    public class AndroidOffersController : ControllerBase
    {
        private readonly IAndroidOfferService _service;

        public AndroidOffersController(IAndroidOfferService service) { _service = service; }

        // POST /api/offers/androidoffers/list - All mobile offers. OnlyActive is optional on the request body.
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<MobileOfferDTO>>>> List([FromBody] ListAndroidOffersRequest body)
        {
            // A missing body, or a body that leaves OnlyActive out, passes false to GetAll.
            var items = await _service.GetAll(body?.OnlyActive ?? false);
            return Ok(Envelope.Ok<IReadOnlyList<MobileOfferDTO>>(items));
        }

        // POST /api/offers/androidoffers/{id} - One mobile offer.
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<MobileOfferDTO>>> GetById(long id)
        {
            var item = await _service.GetById(id);
            return Ok(Envelope.Ok(item));
        }

        // POST /api/offers/androidoffers/save - Save one offer and return the service's result.
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<MobileOfferSaveResult>>> Save([FromBody] MobileOfferSaveRequest body)
        {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        // POST /api/offers/androidoffers/{id}/toggle - Toggle active/inactive.
        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<MobileOfferSaveResult>>> Toggle(long id)
        {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        // DELETE /api/offers/androidoffers/{id} - Delete one offer.
        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<MobileOfferSaveResult>>> Delete(long id)
        {
            // Delete is the only endpoint here on HTTP DELETE while the rest use POST, so a client
            // posting to this path reaches no delete action.
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
