/*
 * Exposes prayer entries to signed-in staff for listing, viewing, saving and deleting through the
 * prayer service. Each action hands over its id or body unchanged and returns the service result
 * in Envelope.Ok with HTTP 200. Unlike the page-item controllers, there is no toggle route and no
 * page name to fix.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.Duaa;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content
{
    [ApiController]
    [Route("api/cms/duaa")]
    [Authorize]
    public class DuaaController : ControllerBase
    {
        private readonly IDuaaService _service;

        public DuaaController(IDuaaService service)
        {
            _service = service;
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<DuaaDTO>>>> List()
        {
            var result = await _service.GetAll();
            return Ok(Envelope.Ok<IReadOnlyList<DuaaDTO>>(result));
        }

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<DuaaDTO>>> GetById(long id)
        {
            var result = await _service.GetById(id);
            return Ok(Envelope.Ok(result));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<DuaaSaveResult>>> Save(
            [FromBody] DuaaSaveRequest body)
        {
            // The body goes to the service untouched, even when it is null, because this action
            // makes no check of its own.
            var result = await _service.Save(body);
            return Ok(Envelope.Ok(result));
        }

        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<DuaaSaveResult>>> Delete(long id)
        {
            var result = await _service.Delete(id);
            return Ok(Envelope.Ok(result));
        }
    }
}
