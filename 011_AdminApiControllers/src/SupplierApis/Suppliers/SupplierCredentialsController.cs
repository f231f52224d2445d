/*
 * Manages supplier API credential sets: looking up key and PCC options, listing and reading sets,
 * saving them and toggling their active status. The class-level attributes require an
 * authenticated current user, and each action also names the permissions it checks through
 * RequirePermission. Every action hands its request to the credential service. Save first copies
 * the request into the service's own input model and lets the service's result supply both the
 * message and the returned id. Failures are reported inside the envelope with code "400" or "404",
 * while every response is sent through Ok with HTTP 200.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.SupplierCredentials;
using Admin.Services.SupplierCredentials;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Suppliers
{
    /// <summary>
    /// RequireCurrentUser applies to every action; unlike the other controllers, this class takes
    /// no current-user accessor and passes no user id to its service.
    /// </summary>
    [ApiController]
    [Route("api/suppliercredentials")]
    [Authorize]
    [RequireCurrentUser]
    public class SupplierCredentialsController : ControllerBase
    {
        private readonly ISupplierCredentialService _service;

        public SupplierCredentialsController(ISupplierCredentialService service)
        {
            _service = service;
        }

        /// <summary>POST /api/suppliercredentials/keys/{apiId}</summary>
        [HttpPost("keys/{apiId:int}")]
        [RequirePermission("View PGSettings", "Save PGSettings", "Edit PGSettings")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierApiKeyOption>>>> Keys(int apiId)
        {
            // GetKeys is called without awaiting, so its list is already available when the call
            // returns.
            var result = _service.GetKeys(apiId);
            return Ok(Envelope.Ok<IReadOnlyList<SupplierApiKeyOption>>(result));
        }

        /// <summary>POST /api/suppliercredentials/pccs</summary>
        [HttpPost("pccs")]
        [RequirePermission("View PGSettings")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierPccOption>>>> Pccs(
            [FromBody] PccLookupRequest body)
        {
            // A missing body or missing field becomes 0. For example, {"ApiId": 5} asks for
            // transaction type 0 and API 5; note that the service takes the transaction type
            // first.
            var result = await _service.GetPccs(body?.TransactionTypeId ?? 0, body?.ApiId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<SupplierPccOption>>(result));
        }

        /// <summary>POST /api/suppliercredentials/list</summary>
        [HttpPost("list")]
        [RequirePermission("View PGSettings")]
        public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplierCredentialListItemDTO>>>> List(
            [FromBody] ListSupplierCredentialsRequest body)
        {
            // The arguments go in the order ApiId, TransactionTypeId, HapId, and each defaults to
            // 0 when the body or field is absent.
            var result = await _service.List(body?.ApiId ?? 0, body?.TransactionTypeId ?? 0, body?.HapId ?? 0);
            return Ok(Envelope.Ok<IReadOnlyList<SupplierCredentialListItemDTO>>(result));
        }

        /// <summary>POST /api/suppliercredentials/{hapId}</summary>
        [HttpPost("{hapId:int}")]
        [RequirePermission("View PGSettings", "Edit PGSettings")]
        public async Task<ActionResult<ApiResponse<SupplierCredentialDetailDTO>>> GetByHapId(int hapId)
        {
            var result = await _service.GetByHapId(hapId);
            // Unlike the other lookups, a null detail becomes a failure envelope with code "404"
            // and the hapId in its message.
            if (result == null)
                return Ok(Envelope.Fail($"Credential set {hapId} not found", "404"));
            return Ok(Envelope.Ok(result));
        }

        /// <summary>POST /api/suppliercredentials/save</summary>
        [HttpPost("save")]
        [RequirePermission("Save PGSettings", "Edit PGSettings")]
        public async Task<ActionResult<ApiResponse<SaveResult>>> Save(
            [FromBody] SaveSupplierCredentialRequest body)
        {
            // ApiController normally answers invalid models with an automatic 400 before the
            // action runs; this check returns an envelope failure if the action is reached with an
            // invalid model anyway.
            if (!ModelState.IsValid)
                return Ok(Envelope.Fail("Validation failed", "400"));

            // Each key/value entry is projected into a new SupplierKeyValueInput carrying Id, Key,
            // Value and Flag. ToList materialises the projection before the service call.
            var inputs = new SupplierCredentialSaveInputs
            {
                HapId          = body.HapId,
                CompanyId      = body.CompanyId,
                ApiId          = body.ApiId,
                CredentialName = body.CredentialName,
                Branches       = body.Branches,
                KeyValues      = body.KeyValues.Select(kv => new SupplierKeyValueInput
                {
                    Id    = kv.Id,
                    Key   = kv.Key,
                    Value = kv.Value,
                    Flag  = kv.Flag
                }).ToList()
            };

            // The service's message is used both as the failure text (code "400") and as the
            // success message.
            var result = await _service.Save(inputs);
            if (!result.Success)
                return Ok(Envelope.Fail(result.Message, "400"));

            // The client receives the HapId from the service result, not the one it sent.
            var payload = new SaveResult { Id = result.HapId };
            return Ok(Envelope.Ok(payload, result.Message));
        }

        /// <summary>POST /api/suppliercredentials/{hapId}/toggleactive</summary>
        [HttpPost("{hapId:int}/toggleactive")]
        [RequirePermission("Edit PGSettings")]
        public async Task<ActionResult<ApiResponse<object>>> ToggleActive(int hapId)
        {
            // ToggleStatus returns a row count. Zero or a negative count means failure, so a count
            // of 0 gives "Failed to toggle {hapId}".
            int rows = await _service.ToggleStatus(hapId);
            if (rows <= 0)
                return Ok(Envelope.Fail($"Failed to toggle {hapId}", "400"));
            return Ok(Envelope.Ok("Status toggled"));
        }
    }
}
