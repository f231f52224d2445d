/*
 * Manages cache configuration records and lets staff clear cached data in one call. List, read,
 * save and toggle pass the acting user's id, or 0, to ICacheManagementService. A boolean result
 * from the service maps to a success or failure envelope. ClearAll takes no body or id and covers
 * the whole cache in a single service call. All outcomes come back with HTTP 200, and the envelope
 * carries the result.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.CacheManagement;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Api
{
    [ApiController]
    [Route("api/cachemanagement")]
    [Authorize]
    public class CacheManagementController : ControllerBase
    {
        private readonly ICacheManagementService _service;
        private readonly ICurrentUserAccessor _current;

        public CacheManagementController(ICacheManagementService service, ICurrentUserAccessor current)
        { _service = service; _current = current; }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<CacheManagementDTO>>>> List()
        {
            var items = await _service.List();
            return Ok(Envelope.Ok<IReadOnlyList<CacheManagementDTO>>(items));
        }

        /// <summary>
        /// The long constraint keeps non-numeric segments out, and the literal routes list, save
        /// and clearall take precedence over this pattern.
        /// </summary>
        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<CacheManagementDTO>>> ById(long id)
        {
            var dto = await _service.GetById(id);
            return Ok(Envelope.Ok(dto));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] CacheManagementDTO body)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.Save(body, me);
            if (!ok) return Ok(Envelope.Fail("Save failed"));
            return Ok(Envelope.Ok("Saved"));
        }

        [HttpPost("{id:long}/toggle")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            var me = _current.Current()?.UserId ?? 0;
            var ok = await _service.ToggleActive(id, me);
            if (!ok) return Ok(Envelope.Fail("Toggle failed"));
            return Ok(Envelope.Ok("Toggled"));
        }

        /// <summary>
        /// No route id or body is read, so this single call covers all cached data rather than one
        /// record.
        /// </summary>
        [HttpPost("clearall")]
        public async Task<ActionResult<ApiResponse<object>>> ClearAll()
        {
            var me = _current.Current()?.UserId ?? 0;
            // The boolean from ClearAllCache alone decides between Cache clear failed and Cache
            // cleared. The acting user's id, or 0, is passed along.
            var ok =  _service.ClearAllCache(me);
            if (!ok) return Ok(Envelope.Fail("Cache clear failed"));
            return Ok(Envelope.Ok("Cache cleared"));
        }
    }
}
