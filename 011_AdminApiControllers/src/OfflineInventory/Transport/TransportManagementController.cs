/*
 * Exposes transport contract management as an HTTP API that passes each request to
 * ITransportManagementService and wraps the result in an Envelope. Every action returns HTTP 200,
 * and success or failure travels inside the envelope with a code string such as "404" or "400".
 * The current user, read through ICurrentUserAccessor, affects only two actions: lookups use the
 * user's branch and HO flag, and save uses the user id. The other actions pass route or body
 * values straight to the service.
 */
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.TransportManagement;
using Admin.Services.TransportManagement;

namespace AdminApi.Controllers.OfflineInventory.Transport
{
    [ApiController]
    [Route("api/transportmanagement")]
    [Authorize]
    public class TransportManagementController : ControllerBase
    {
        private readonly ITransportManagementService _service;
        private readonly ICurrentUserAccessor _current;

        public TransportManagementController(
            ITransportManagementService service,
            ICurrentUserAccessor current)
        {
            _service = service;
            _current = current;
        }

        [HttpPost("lookups")]
        public async Task<ActionResult<ApiResponse<TransportManagementLookupsDTO>>> Lookups()
        {
            var u = _current.Current();
            // The comparison with true turns a missing user into false, so only a present user
            // whose CustomerType includes SuperAdmin (0), the head office, gets the wider lookups.
            var isHo = u?.CustomerType.Contains((int)Admin.DataTypes.DataKinds.CustomerType.SuperAdmin) == true;
            return Ok(Envelope.Ok(await _service.GetBootstrapLookups(u?.IATABranchId, isHo)));
        }

        [HttpPost("suppliers/{transportTypeId:int}")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierOptionDTO>>>> SuppliersForType(int transportTypeId)
        {
            var list = await _service.GetSuppliersForType(transportTypeId);
            return Ok(Envelope.Ok<IReadOnlyList<SupplierOptionDTO>>(list));
        }

        [HttpPost("list")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<TransportManagementDTO>>>> GetList(
            [FromBody] ListTransportManagementRequest body)
        {
            // Null-propagation lets an absent body through, giving a filter with null text fields,
            // zero ids and OnlyActive false.
            var filter = new TransportManagementFilter
            {
                ContractName = body?.ContractName,
                TransportTypeId = body?.TransportTypeId ?? 0,
                InventorySupplierId = body?.InventorySupplierId ?? 0,
                TransportCompany = body?.TransportCompany,
                IATABranchId = body?.IataBranchId ?? 0,
                OnlyActive = body?.OnlyActive ?? false
            };
            var list = await _service.GetList(filter);
            return Ok(Envelope.Ok<IReadOnlyList<TransportManagementDTO>>(list));
        }

        [HttpPost("{id:long}")]
        public async Task<ActionResult<ApiResponse<TransportManagementDTO>>> GetById(long id)
        {
            var dto = await _service.GetById(id);
            // A missing contract is reported as a failed envelope with code "404", not as an HTTP
            // 404 status.
            if (dto == null) return Ok(Envelope.Fail($"Transport {id} not found", "404"));
            return Ok(Envelope.Ok(dto));
        }

        [HttpPost("save")]
        public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save(
            [FromBody] SaveTransportManagementRequest body)
        {
            var u = _current.Current();
            // With no current user, the save is attributed to user id 0.
            var res = await _service.Save(body, u?.UserId ?? 0);
            if (!res.Success) return Ok(Envelope.Fail(res.Message, "400"));
            // The service's message is passed on in both the failure and the success envelope.
            return Ok(Envelope.Ok(new SaveResultLong { Id = res.TransportMasterId }, res.Message));
        }

        [HttpPost("{id:long}/toggleactive")]
        public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
        {
            var ok = await _service.Toggle(id);
            if (!ok) return Ok(Envelope.Fail("Failed to toggle transport", "400"));
            return Ok(Envelope.Ok("Toggled"));
        }

        /// <summary>
        /// Only Delete uses the DELETE verb; reads and the other state changes use POST.
        /// </summary>
        [HttpDelete("{id:long}")]
        public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
        {
            var ok = await _service.Delete(id);
            if (!ok) return Ok(Envelope.Fail("Failed to delete transport", "400"));
            return Ok(Envelope.Ok("Deleted"));
        }
    }
}
