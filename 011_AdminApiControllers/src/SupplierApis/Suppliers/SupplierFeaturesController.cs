/*
 * Lists, fetches and saves supplier feature entries through POST routes that hand each request to
 * the supplier features service and wrap the result in an Envelope returned with HTTP 200. Saving
 * gets the caller's user id from the current-user accessor, using 0 when there is none, and turns
 * the service's boolean into a success or failure envelope with code "400".
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.SupplierFeatures;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Suppliers
{
    [ApiController]
    [Route("api/supplierfeatures")]
    [Authorize]
    public class SupplierFeaturesController : ControllerBase
    {
        private readonly ISupplierFeaturesService _service;
        private readonly ICurrentUserAccessor     _current;

        public SupplierFeaturesController(ISupplierFeaturesService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        /// <summary>POST /api/supplierfeatures/list</summary>
        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierFeaturesItemDTO>>>> List()
        {
            // No request body is read; the full list comes from the service.
            var result = await _service.List();
            return Ok(Envelope.Ok<IReadOnlyList<SupplierFeaturesItemDTO>>(result));
        }

        /// <summary>POST /api/supplierfeatures/{id}</summary>
        [HttpPost("{id:int}")]
        public async Task<ActionResult<ApiResponse<SupplierFeaturesItemDTO>>> GetById(int id)
        {
            // The {id:int} constraint means only numeric segments match this route, so /list and
            // /save keep their own actions.
            var result = await _service.GetById(id);
            return Ok(Envelope.Ok(result));
        }

        /// <summary>POST /api/supplierfeatures/save</summary>
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save(
            [FromBody] SupplierFeaturesSaveRequest body)
        {
            // This uses the same fallback as the other save actions: with no current user, userId
            // is 0.
            long userId = _current.Current()?.UserId ?? 0;
            bool ok = await _service.Save(body, userId);
            if (!ok)
                return Ok(Envelope.Fail("Save failed", "400"));
            return Ok(Envelope.Ok("Saved"));
        }
    }
}
