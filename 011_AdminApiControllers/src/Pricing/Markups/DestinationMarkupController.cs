/*
 * Serves the admin endpoints for destination markups. They supply form lookups (an agency list for
 * a branch, and the APIs and criteria for a transaction type), plus a filtered list, detail, save,
 * toggle and delete. Every action delegates to IDestinationMarkupService. The caller's scope comes
 * from UserScope. The list and save actions add limits from the scope filter helper, the
 * permission checker and app settings. Failures return HTTP 200 with the error code inside the
 * envelope.
 */
using System.Linq;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.DTO.Configuration;
using Admin.Models.Common;
using Admin.Models.Requests.DestinationMarkup;
using Admin.Services.DestinationMarkup;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace AdminApi.Controllers.Pricing.Markups;

[ApiController]
[Route("api/destinationmarkup")]
[Authorize]
[RequireCurrentUser]
public class DestinationMarkupController : ControllerBase
{
    private readonly IDestinationMarkupService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;
    private readonly IPermissionChecker _perms;
    private readonly AppSettingsOptions _appSettings;

    public DestinationMarkupController(
        IDestinationMarkupService service,
        ICurrentUserAccessor current,
        IScopeFilterHelper scopeFilter,
        IPermissionChecker perms,
        IOptions<AppSettingsOptions> appSettings)
    {
        _service = service;
        _current = current;
        _scopeFilter = scopeFilter;
        _perms = perms;
        _appSettings = appSettings.Value;
    }

    /// <summary>
    /// extBsAllowed is true when the user's CustomerType contains SubBranch, and isSuperAdmin is
    /// true when it contains SuperAdmin. Both can be true at once.
    /// </summary>
    private (int? iataBranchId, bool extBsAllowed, bool isSuperAdmin, string userName) UserScope()
    {
        var user = _current.Current();
        var extBs = user.CustomerType.Contains((int)CustomerType.SubBranch);
        var isSuperAdmin = user.CustomerType.Contains((int)CustomerType.SuperAdmin);
        return (user.IATABranchId, extBs, isSuperAdmin, user.UserName);
    }

    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<DestinationMarkupLookupsDTO>>> Lookups()
    {
        var (iataBranchId, _, isSuperAdmin, _) = UserScope();
        // The lookups are limited by the caller's branch and super-admin flag. The other two scope
        // values are discarded.
        var data = await _service.GetBootstrapLookups(iataBranchId, isSuperAdmin);
        return Ok(Envelope.Ok(data));
    }

    [HttpPost("agencies/{iataBranchId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<AgencyLookupDTO>>>> AgenciesForBranch(int iataBranchId)
    {
        // The branch id comes straight from the route, not from the caller's own scope.
        var data = await _service.GetAgenciesForBranch(iataBranchId);
        return Ok(Envelope.Ok<IReadOnlyList<AgencyLookupDTO>>(data));
    }

    [HttpPost("apis/{transactionTypeId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<ApiOptionDTO>>>> ApisForTransactionType(int transactionTypeId)
    {
        var data = await _service.GetApisForTransactionType(transactionTypeId);
        return Ok(Envelope.Ok<IReadOnlyList<ApiOptionDTO>>(data));
    }

    [HttpPost("criteria/{transactionTypeId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<CriteriaOption>>>> CriteriaForProperty(int transactionTypeId)
    {
        var data = await _service.GetCriteriaForProperty(transactionTypeId);
        return Ok(Envelope.Ok<IReadOnlyList<CriteriaOption>>(data));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<DestinationMarkupListRow>>>> GetList(
        [FromBody] GetDestinationMarkupListRequest body)
    {
        var (iataBranchId, extBsAllowed, isSuperAdmin, _) = UserScope();
        var currencyFilter = _scopeFilter.GetCurrencyFilter();
        var iataBranchIdFilter = _scopeFilter.GetAgencyFilter();

        // A null body or a missing AgencyId becomes 0, meaning no specific agency. The request is
        // refused only when an agency is named, the agency filter is non-empty and the filter
        // lacks that agency. An empty filter lets any agency through. Example: filter {5, 7} and
        // AgencyId 9 is refused, while AgencyId 0 or 5 passes.
        var bodyAgency = body?.AgencyId ?? 0;
        if (bodyAgency > 0 && iataBranchIdFilter.Count > 0 &&
            !iataBranchIdFilter.Contains(bodyAgency))
        {
            return Ok(Envelope.Fail("You are not allowed to view this agency.", "400"));
        }

        // Each absent body field becomes 0, or null for Search. The service receives both the
        // requested filters and the caller's own branch, sub-branch flag, currency filter and
        // agency filter.
        var rows = await _service.GetList(
            body?.Mode ?? 0,
            body?.IataBranchId ?? 0,
            bodyAgency,
            body?.ApiId ?? 0,
            body?.TransactionTypeId ?? 0,
            body?.Search,
            iataBranchId,
            extBsAllowed,
            currencyFilter,
            iataBranchIdFilter);
        return Ok(Envelope.Ok<IReadOnlyList<DestinationMarkupListRow>>(rows));
    }

    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<DestinationMarkupDetail>>> GetById(int id)
    {
        var row = await _service.GetById(id);
        if (row is null)
            return Ok(Envelope.Fail($"Markup {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<Admin.Models.Common.SaveResult>>> Save(
        [FromBody] SaveDestinationMarkupRequest body)
    {
        var (iataBranchId, _, isSuperAdmin, userName) = UserScope();
        // Super admins, and users holding the "Disable Name From Markup Discount" permission, are
        // sent to the service with nameOptional set to true.
        var nameOptional = isSuperAdmin || _perms.Has("Disable Name From Markup Discount");

        // HapId is forced to 0 unless multi-GWS is enabled, the caller is a super admin, or the
        // caller holds "Activate Point Of Sale". Example: EnableMultiGWS false, not a super admin
        // and no such permission gives HapId 0 before saving. This step changes the request body
        // itself.
        if (!(_appSettings.EnableMultiGWS || isSuperAdmin) && !_perms.Has("Activate Point Of Sale"))
        {
            body.HapId = 0;
        }

        // The user name goes to the service alongside the branch scope and both flags. A failed
        // save returns the service's message with code "400".
        var result = await _service.Save(body, userName, iataBranchId, isSuperAdmin, nameOptional);
        if (!result.Success)
            return Ok(Envelope.Fail(result.Message, "400"));
        return Ok(Envelope.Ok(new Admin.Models.Common.SaveResult { Id = result.DiscountId }, result.Message));
    }

    [HttpPost("{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(int id)
    {
        // Ids here are int, whereas the additional-service markup routes use long.
        var ok = await _service.ToggleActive(id);
        if (!ok)
            return Ok(Envelope.Fail("Failed to toggle markup", "400"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:int}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(int id)
    {
        var ok = await _service.Delete(id);
        if (!ok)
            return Ok(Envelope.Fail("Failed to delete markup", "400"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
