/*
 * Serves currency and exchange-rate configuration, scoped by the caller's IATA branch and customer
 * type. A CustomerType containing B2B marks a travel agent, and one containing B2C is treated as
 * super-admin. Read endpoints pass the body's branch filter together with the user's own branch
 * and agent flag. Save adds the user name and, for non-super-admins, forces the branch before
 * calling the service. Not-found and failed operations return failed envelopes under HTTP 200.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Currency;
using Admin.Services.Currency;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.Pricing.Currency;

/// <summary>Currency / exchange-rate management endpoints (POST-first).</summary>
[ApiController]
[Route("api/currency")]
[Authorize]
[RequireCurrentUser]
public class CurrencyController : ControllerBase
{
    private readonly ICurrencyService _svc;
    private readonly ICurrentUserAccessor _current;

    public CurrencyController(ICurrencyService service, ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>
    /// Each call reads the current user again, so GetRates and GetAll, which call this twice, read
    /// the user twice. The branch may be null.
    /// </summary>
    private (int? userBranchId, bool isTravelAgent) UserScope()
    {
        var u = _current.Current();
        return (u.IATABranchId, u.CustomerType.Contains(CustomerTypes.B2B));
    }

    [HttpPost("lookups")]
    [RequirePermission("View CurrencyConfig")]
    public async Task<ActionResult<ApiResponse<CurrencyLookupsDTO>>> Lookups()
    {
        var u = _current.Current();
        var isSuperAdmin = u.CustomerType.Contains(CustomerTypes.B2C);
        return Ok(Envelope.Ok(await _svc.GetBootstrapLookups(u.IATABranchId, isSuperAdmin)));
    }

    /// <summary>
    /// If the body or its fields are missing, IsDisplay defaults to 1 and the branch to 0. Search
    /// is passed as given, possibly null.
    /// </summary>
    [HttpPost("rates")]
    [RequirePermission("View CurrencyConfig")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CurrencyDTO>>>> GetRates([FromBody] GetCurrencyRatesRequest body)
        => Ok(Envelope.Ok<IReadOnlyList<CurrencyDTO>>(
            await _svc.GetRates(body?.IsDisplay ?? 1, body?.IataBranchId ?? 0, body?.Search, UserScope().userBranchId, UserScope().isTravelAgent)));

    [HttpPost("list")]
    [RequirePermission("View CurrencyConfig")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CurrencyDTO>>>> GetAll([FromBody] ListCurrencyRequest body)
        => Ok(Envelope.Ok<IReadOnlyList<CurrencyDTO>>(
            await _svc.GetAllRates(body?.IataBranchId ?? 0, UserScope().userBranchId, UserScope().isTravelAgent)));

    [HttpPost("{id:int}")]
    [RequirePermission("View CurrencyConfig", "Edit CurrencyConfig")]
    public async Task<ActionResult<ApiResponse<CurrencyDTO>>> GetById(int id)
    {
        var r = await _svc.GetById(id);
        return r is null ? Ok(Envelope.Fail($"Currency rate {id} not found", "404", null))
                         : Ok(Envelope.Ok(r));
    }

    [HttpPost("save")]
    [RequirePermission("Save CurrencyConfig", "Edit CurrencyConfig")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SaveCurrencyRequest body)
    {
        var u = _current.Current();
        body.UserName = u.UserName;
        var isSuperAdmin = u.CustomerType.Contains(CustomerTypes.B2C);
        // Super-admins keep the branch sent in the body; everyone else has it overwritten. For
        // example, a user in branch 7 who posts branch 3 saves against branch 7.
        if (!isSuperAdmin) body.IATABranchId = u.IATABranchId;
        var result = await _svc.Save(body);
        // A null success message falls back to "Saved". On failure, the service's message is
        // passed through unchanged.
        return result.Success ? Ok(Envelope.Ok(result.Message ?? "Saved"))
                              : Ok(Envelope.Fail(result.Message, "400", null));
    }

    [HttpPost("{id:int}/toggledisplay")]
    [RequirePermission("Edit CurrencyConfig")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(int id)
    {
        var ok = await _svc.ToggleDisplay(id);
        return ok ? Ok(Envelope.Ok("Toggled"))
                  : Ok(Envelope.Fail("Failed to toggle currency", "400", null));
    }
}
