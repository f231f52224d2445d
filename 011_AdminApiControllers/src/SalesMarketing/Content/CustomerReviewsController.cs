/*
 * Gives signed-in staff a read-and-delete view of customer reviews. List returns every review from
 * the review service and Delete removes one by id, both wrapped in Envelope.Ok with HTTP 200.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.CustomerReviews;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content
{
    [ApiController]
    [Route("api/cms/customerreviews")]
    [Authorize]
    public class CustomerReviewsController : ControllerBase
    {
        private readonly ICustomerReviewService _service;

        public CustomerReviewsController(ICustomerReviewService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CustomerReviewDTO>>>> List()
        {
            var result = await _service.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<CustomerReviewDTO>>(result));
        }

        /// <summary>
        /// Ids here are int rather than long as on the other content routes, so an id beyond the
        /// int range does not match this route.
        /// </summary>
        [HttpDelete("{id:int}")]
        public async Task<ActionResult<ApiResponse<CustomerReviewActionResult>>> Delete(int id)
        {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
