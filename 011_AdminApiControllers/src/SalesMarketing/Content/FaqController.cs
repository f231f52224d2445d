/*
 * Handles FAQ entries for signed-in staff. List, view, save, toggle and delete each forward to the
 * FAQ content service and return its result in Envelope.Ok with HTTP 200. FAQ entries have their
 * own service, so no page name is involved and the Save body is passed on exactly as sent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.FAQContent;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content
{
    [ApiController]
    [Route("api/cms/faq")]
    [Authorize]
    public class FaqController : ControllerBase
    {
        private readonly IFAQContentService _service;

        public FaqController(IFAQContentService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<FAQContentDTO>>>> List()
        {
            var result = await _service.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<FAQContentDTO>>(result));
        }

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<FAQContentDTO>>> GetById(long id)
        {
            var result = await _service.GetById(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<FAQContentSaveResult>>> Save(
            [FromBody] FAQContentSaveRequest body)
        {
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>
        /// This takes no body, so the id alone picks the entry. A non-numeric id does not match the
        /// route.
        /// </summary>
        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<FAQContentSaveResult>>> Toggle(long id)
        {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>
        /// This action uses HTTP DELETE, while every other action here, reads included, is a POST,
        /// so clients must send the matching verb.
        /// </summary>
        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<FAQContentSaveResult>>> Delete(long id)
        {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
