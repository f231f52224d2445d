/*
 * Serves the Blog section of the CMS to signed-in staff. Each action passes its route id or
 * request body to the shared page-item service and wraps the service result in Envelope.Ok with an
 * HTTP 200 response. List and Save are pinned to the fixed Blog page name, while view, toggle and
 * delete select a row by its id alone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.CmsPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content
{
    [ApiController]
    [Route("api/cms/blog")]
    [Authorize]
    public class BlogController : ControllerBase
    {
        private readonly ICmsPageService _service;
        /// <summary>
        /// Every list and save here uses this value, so blog items share the page-item service with
        /// other CMS pages and are told apart only by this name.
        /// </summary>
        private const string PageName = "Blog";

        public BlogController(ICmsPageService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CmsPageItemDTO>>>> List()
        {
            var result = await _service.GetByPageName(PageName);
            return Ok(Envelope.Ok<IReadOnlyList<CmsPageItemDTO>>(result));
        }

        /// <summary>
        /// The long constraint means a non-numeric id never matches this route.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<CmsPageItemDTO>>> GetById(long id)
        {
            var result = await _service.GetById(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Save(
            [FromBody] CmsPageItemSaveRequest body)
        {
            // This overwrites whatever page name the client sent, so a save from this endpoint can
            // only land in Blog. A null body skips the assignment and reaches the service as null.
            if (body != null) body.PageName = PageName;
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Toggle(long id)
        {
            var result = await _service.Toggle(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<CmsPageItemSaveResult>>> Delete(long id)
        {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
