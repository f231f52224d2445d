/*
 * Forwards admin POST calls to the direct-payment service and wraps each result in the standard
 * response envelope. Generate and Delete read the caller's identity from the current-user accessor
 * on each request. Generate also works out a base currency and a site URL from the user and
 * configuration before calling the service.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.GenerateDirectPayment;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace AdminApi.Controllers.Payments.Operations;

/// <summary>Generate and manage direct-payment orders (POST-first).</summary>
[ApiController]
[Route("api/paymentmanagement/directpayment")]
[Authorize]
public class GenerateDirectPaymentController : ControllerBase
{
    private readonly IGenerateDirectPaymentService _svc;
    private readonly ICurrentUserAccessor _current;
    private readonly IConfiguration _cfg;

    public GenerateDirectPaymentController(IGenerateDirectPaymentService service, ICurrentUserAccessor current,
        IConfiguration cfg)
    {
        _svc = service;
        _current = current;
        _cfg = cfg;
    }

    /// <summary>
    /// The base currency comes from the first non-null of three sources: the current user's base
    /// currency, then the AdminApp:BaseCurrency setting, then the literal "KWD". A missing user
    /// also moves on to the next source.
    /// </summary>
    private string BaseCurrency() => _current.Current()?.BaseCurrency ?? _cfg["AdminApp:BaseCurrency"] ?? "KWD";
    /// <summary>
    /// If the setting is missing, the result is an empty string, so the service never gets a null
    /// URL.
    /// </summary>
    private string B2cSiteUrl() => _cfg["AdminApp:B2CSiteUrl"] ?? string.Empty;

    [HttpPost("generate")]
    public async Task<ActionResult<ApiResponse<GenerateDirectPaymentResult>>> Generate([FromBody] GenerateDirectPaymentRequest body)
    {
        // With no current user, the id falls back to 0 and the name to "admin", so the service is
        // still called.
        var userId = _current.Current()?.UserId ?? 0;
        var userName = _current.Current()?.UserName ?? "admin";
        var result = await _svc.Generate(body, userId, userName, BaseCurrency(), B2cSiteUrl());
        return Ok(Envelope.Ok(result));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<DirectPaymentListItem>>>> List()
        => Ok(Envelope.Ok<IReadOnlyList<DirectPaymentListItem>>(await _svc.List()));

    [HttpPost("{id:int}/delete")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(int id)
    {
        var userId = _current.Current()?.UserId ?? 0;
        // A false from the service becomes a failed envelope with code "400", but Ok still sends
        // HTTP 200.
        return await _svc.Delete(id, userId)
            ? Ok(Envelope.Ok("Deleted"))
            : Ok(Envelope.Fail("Delete failed", "400", null));
    }
}
