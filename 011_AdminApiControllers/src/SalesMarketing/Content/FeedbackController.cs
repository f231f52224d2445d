/*
 * Lets signed-in staff list feedback entries for one language, save an entry and delete one by id.
 * Each action goes through the feedback review service, with the result wrapped in Envelope.Ok and
 * an HTTP 200 response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Feedback;
using Admin.Services.FeedbackReview;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content
{
    [ApiController]
    [Route("api/cms/feedback")]
    [Authorize]
    public class FeedbackController : ControllerBase
    {
        private readonly IFeedbackReviewService _service;

        public FeedbackController(IFeedbackReviewService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FeedbackReviewDTO>>>> List(
            [FromBody] ListFeedbackRequest body)
        {
            // A missing body and a null Language both fall back to language 1, so an empty request
            // still lists a single language.
            var result = await _service.GetAll(body?.Language ?? 1);
            return Ok(Envelope.Ok<IReadOnlyList<FeedbackReviewDTO>>(result));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<FeedbackReviewSaveResult>>> Save(
            [FromBody] FeedbackReviewSaveRequest body)
        {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>
        /// The id is an int, as for customer reviews, so out-of-range values fail to match the
        /// route.
        /// </summary>
        [HttpDelete("{id:int}")]
        public async Task<ActionResult<ApiResponse<FeedbackReviewSaveResult>>> Delete(int id)
        {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
