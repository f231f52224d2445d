/*
 * Lets staff manage CMS page items for any page name they choose, falling back to the contact-us
 * page when none is given. Each action forwards to the page-item service and wraps its result in
 * Envelope.Ok with an HTTP 200 response. View, toggle and delete work by id alone, whatever page
 * the row belongs to.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.CmsAdmin;
using Admin.Services.CmsPages;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content
{
    [ApiController]
    [Route("api/cms/cmsadmin")]
    [Authorize]
    public class CmsAdminController : ControllerBase
    {
        private readonly ICmsPageService _service;
        /// <summary>
        /// This is used by both List and Save whenever the request leaves the page name null, empty
        /// or whitespace.
        /// </summary>
        private const string DefaultPageName = "contactus";

        public CmsAdminController(ICmsPageService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CmsPageItemDTO>>>> List(
            [FromBody] ListCmsAdminRequest body)
        {
            // A null body or a blank name falls back to the default. Otherwise surrounding spaces
            // are trimmed, so "  faq " lists the page "faq".
            var pageName = string.IsNullOrWhiteSpace(body?.PageName) ? DefaultPageName : body.PageName.Trim();
            var result = await _service.GetByPageName(pageName);
            return Ok(Envelope.Ok<IReadOnlyList<CmsPageItemDTO>>(result));
        }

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
            // A missing body is answered here with an unsuccessful result, still inside an HTTP
            // 200 envelope, and the service is not called.
            if (body == null)
                return Ok(Envelope.Ok(new CmsPageItemSaveResult { Success = false, Message = "Request is required." }));

            // Unlike List, a non-blank name is kept untrimmed, so " faq" is saved under that exact
            // string.
            if (string.IsNullOrWhiteSpace(body.PageName))
                body.PageName = DefaultPageName;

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
