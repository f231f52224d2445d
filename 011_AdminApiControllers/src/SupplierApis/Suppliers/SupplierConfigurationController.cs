/*
 * Serves sales channels and saved supplier configuration mappings and accepts saves. Each POST
 * action passes its request to the supplier configuration service and wraps the result in an
 * Envelope returned with HTTP 200. The save path gets the caller's user id from the current-user
 * accessor, using 0 when there is none, and turns the service's boolean into a success or failure
 * envelope.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.SupplierConfiguration;
using Admin.Services.SupplierConfiguration;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Suppliers
{
    [ApiController]
    [Route("api/supplierconfiguration")]
    [Authorize]
    public class SupplierConfigurationController : ControllerBase
    {
        private readonly ISupplierConfigurationService _service;
        private readonly ICurrentUserAccessor            _current;

        public SupplierConfigurationController(ISupplierConfigurationService service, ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        /// <summary>POST /api/supplierconfiguration/channels</summary>
        [HttpPost("channels")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SalesChannelDTO>>>> Channels()
        {
            // No request body is read; the channel list comes straight from the service.
            var result = await _service.GetSalesChannels();
            return Ok(Envelope.Ok<IReadOnlyList<SalesChannelDTO>>(result));
        }

        /// <summary>POST /api/supplierconfiguration/mappings</summary>
        [HttpPost("mappings")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierConfigurationRowDTO>>>> Mappings(
            [FromBody] MappingsRequest body)
        {
            // The property type and branch id are passed through unchanged, and the returned rows
            // are wrapped without further filtering here.
            var result = await _service.GetSavedMappings(body.PropertyType, body.BranchId);
            return Ok(Envelope.Ok<IReadOnlyList<SupplierConfigurationRowDTO>>(result));
        }

        /// <summary>POST /api/supplierconfiguration/save</summary>
        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<object>>> Save(
            [FromBody] SupplierConfigurationSaveRequest body)
        {
            // The user id falls back to 0 when the accessor yields no current user.
            long userId = _current.Current()?.UserId ?? 0;
            bool ok = await _service.Save(body, userId);
            // A false result produces a failure envelope with code "400", still inside an HTTP 200
            // response.
            if (!ok)
                return Ok(Envelope.Fail("Save failed", "400"));
            return Ok(Envelope.Ok("Saved"));
        }
    }
}
