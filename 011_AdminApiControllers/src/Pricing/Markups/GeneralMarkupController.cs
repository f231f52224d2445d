/*
 * Provides HTTP endpoints to list, read, save, toggle and delete general markup records. Each
 * action hands its work to the injected markup service and returns the outcome in an envelope with
 * HTTP 200, so a caller must read the envelope, not the status code, to detect failure. A private
 * helper reads the current user on each call and derives branch, role flags, user name and
 * company. Listing passes these, plus the agency filter, to the service so it can limit the rows
 * it returns. Listing rejects an agency outside the caller's filter, and saving may clear the
 * chosen HAP id depending on settings, role and a named permission.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.DTO.Configuration;
using Admin.Models.Common;
using Admin.Models.Requests.GeneralMarkup;
using Admin.Services.GeneralMarkup;
using AdminApi.Auth;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace AdminApi.Controllers.Pricing.Markups;

[ApiController]
[Route("api/generalmarkup")]
[Authorize]
[RequireCurrentUser]
public class GeneralMarkupController : ControllerBase
{
    private readonly IGeneralMarkupService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly IScopeFilterHelper _scopeFilter;
    private readonly IPermissionChecker _perms;
    /// <summary>
    /// The options value is read once in the constructor, and Save tests its EnableMultiGWS flag
    /// from this stored copy.
    /// </summary>
    private readonly AppSettingsOptions _appSettings;

    public GeneralMarkupController(
        IGeneralMarkupService service,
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
    /// Each flag is a membership test on the user's CustomerType collection, so one user can be
    /// both IATC and admin. The branch id stays nullable and is passed on unchanged.
    /// </summary>
    private (int? iataBranchId, bool isIatcUser, bool isAdminUser, string userName, int companyId) UserScope()
    {
        var u = _current.Current();
        var isIatc = u.CustomerType.Contains((int)CustomerType.SubBranch); // IATC
        var isAdmin = u.CustomerType.Contains((int)CustomerType.SuperAdmin);
        return (u.IATABranchId, isIatc, isAdmin, u.UserName, u.CompanyId);
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<GeneralMarkupListRow>>>> GetList([FromBody] GetGeneralMarkupListRequest body)
    {
        // Only branch, IATC flag and company matter for listing; the admin flag and user name are
        // discarded.
        var (branchId, isIatcUser, _, _, companyId) = UserScope();
        // An empty agency filter turns the check below off. A non-empty one limits which agency a
        // caller may ask for: with filter {3, 7}, AgencyId 5 fails, while 3 or 0 passes.
        var agencyIds = _scopeFilter.GetAgencyFilter();
        // A null body or absent AgencyId becomes 0, which skips the agency check and means no
        // agency filter for the service.
        var filterAgency = body?.AgencyId ?? 0;
        if (filterAgency > 0 && agencyIds.Count > 0 && !agencyIds.Contains(filterAgency))
        {
            return Ok(Envelope.Fail("You are not allowed to view this agency."));
        }

        // Absent request fields default to 0, and Search defaults to null. The caller's own
        // branch, IATC flag, company and agency filter go last so the service can scope the rows.
        var rows = await _service.GetList(
            body?.Mode ?? 0, body?.IataBranchId ?? 0, filterAgency,
            body?.ApiId ?? 0, body?.TransactionTypeId ?? 0, body?.Search,
            branchId, isIatcUser, companyId, agencyIds);
        return Ok(Envelope.Ok((IReadOnlyList<GeneralMarkupListRow>)rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<GeneralMarkupDetail>>> GetById(long id)
    {
        var detail = await _service.GetById(id);
        // A missing record still answers HTTP 200, with failure and the code "404" carried inside
        // the envelope.
        if (detail is null) return Ok(Envelope.Fail($"Markup {id} not found", "404"));
        return Ok(Envelope.Ok(detail));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveGeneralMarkupRequest body)
    {
        var (branchId, _, isAdminUser, userName, _) = UserScope();

        // Non-admin users, with multi-GWS disabled and without the
        // "Activate Point Of Sale" permission, are forced to the default
        // HAP regardless of the dropdown.
        if (!_appSettings.EnableMultiGWS && !isAdminUser && !_perms.Has("Activate Point Of Sale"))
        {
            body.HapId = 0;
        }

        // The admin flag is passed to the service as well, so admin handling can differ there
        // beyond the HAP override above.
        var result = await _service.Save(body, userName, branchId, isAdminUser);
        if (!result.Success) return Ok(Envelope.Fail(result.Message));
        // On success the service's DiscountId is returned as the new or updated Id, along with the
        // service's message.
        return Ok(Envelope.Ok(new SaveResult { Id = result.DiscountId }, result.Message));
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(long id)
    {
        // The service reports only a boolean, so any cause of failure is collapsed into one
        // generic message.
        var ok = await _service.ToggleActive(id);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle markup"));
        return Ok(Envelope.Ok("Toggled"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object?>>> Delete(long id)
    {
        // As with toggling, a false result gives no detail about why the delete failed.
        var ok = await _service.Delete(id);
        if (!ok) return Ok(Envelope.Fail("Failed to delete markup"));
        return Ok(Envelope.Ok("Deleted"));
    }
}
