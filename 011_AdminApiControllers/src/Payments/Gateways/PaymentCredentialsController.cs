/*
 * Manages payment gateway credential records under api/paymentcredentials. Every action needs
 * authentication, the RequireCurrentUser filter and the PGSettings permission names listed on it.
 * Reads pass straight to IPaymentCredentialService. Save checks ModelState, copies the request
 * field by field into a PaymentCredentialDTO, and sends it to the service with the acting user id.
 * Every outcome, including not-found and failed deletes, returns HTTP 200, and the status travels
 * in the Envelope.
 */
using Admin.Models.Common;
using Admin.Services.PaymentCredentials;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using AdminApi.Controllers.Common;
using AdminApi.Filters;
namespace AdminApi.Controllers.Payments.Gateways;

[ApiController]
[Route("api/paymentcredentials")]
[Authorize]
[RequireCurrentUser]
public class PaymentCredentialsController : ControllerBase
{
    private readonly IPaymentCredentialService _svc;
    private readonly ICurrentUserAccessor _currentUser;

    public PaymentCredentialsController(IPaymentCredentialService service, ICurrentUserAccessor currentUser)
    { _svc = service; _currentUser = currentUser; }

    [HttpPost("list")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PaymentCredentialDTO>>>> List()
        => Ok(Envelope.Ok((IReadOnlyList<Admin.DTO.PaymentCredentialDTO>)await _svc.List()));

    [HttpPost("{id:int}")]
    [RequirePermission("View PGSettings", "Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.PaymentCredentialDTO>>> GetById(int id)
    {
        var dto = await _svc.GetById(id);
        // A missing record is reported as Envelope.Fail with code "404", while the HTTP status
        // itself stays 200.
        if (dto is null) return Ok(Envelope.Fail($"Credential {id} not found", "404"));
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("gatewaytypes")]
    [RequirePermission("View PGSettings", "Save PGSettings", "Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PaymentGatewayTypeOption>>>> GatewayTypes()
    {
        // Gateway type options come from a synchronous service call, so nothing in this action is
        // awaited.
        var options = _svc.GetGatewayTypes();

        return Ok(Envelope.Ok((IReadOnlyList<Admin.DTO.PaymentGatewayTypeOption>)options));
    }

    [HttpPost("save")]
    [RequirePermission("Save PGSettings", "Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] Admin.Models.Requests.PaymentCredentials.SavePaymentCredentialRequest body)
    {
        if (!ModelState.IsValid) return Ok(Envelope.Fail("Validation failed"));

        // The request is mapped by hand, so a field added to SavePaymentCredentialRequest reaches
        // the service only if it is also copied here.
        var dto = new Admin.DTO.PaymentCredentialDTO
        {
            IDPGcred = body.IDPGcred,
            IDPaymetGateway = body.IDPaymetGateway,
            AliasName = body.AliasName,
            EncryptionKey = body.EncryptionKey,
            ResourcePath = body.ResourcePath,
            ResourceKeyStorePath = body.ResourceKeyStorePath,
            APIKey = body.APIKey,
            APIToken = body.APIToken,
            PGCurrency = body.PGCurrency,
            PGLocation = body.PGLocation,
            MerchantID = body.MerchantID,
            PGEndPoint = body.PGEndPoint,
            ReturnURL = body.ReturnURL,
            SuccessURL = body.SuccessURL,
            ErrorURL = body.ErrorURL,
            HookUrl = body.HookUrl,
            PGVersion = body.PGVersion,
            AgencyTopupURL = body.AgencyTopupURL,
            LimitAmount = body.LimitAmount,
            IsActive = body.IsActive
        };

        var userId = _currentUser.Current()?.UserId ?? 0;
        var result = await _svc.Save(dto, userId);
        // When the service reports failure, its own message is returned so the client sees the
        // reason it gave.
        if (!result.Success) return Ok(Envelope.Fail(result.Message));

        // The id is read from the same dto object passed to Save, so it holds IDPGcred as that
        // object stands after the call.
        var saveResult = new SaveResult { Id = dto.IDPGcred };
        return Ok(Envelope.Ok(saveResult, result.Message));
    }

    [HttpPost("{id:int}/delete")]
    [RequirePermission("Delete PGSettings")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        var rows = await _svc.Delete(id);
        // Any count of zero or less is treated as failure. For example, 0 rows affected gives the
        // failure envelope, and 1 gives "Deleted".
        if (rows <= 0) return Ok(Envelope.Fail($"Failed to delete credential {id}"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
