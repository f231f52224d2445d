/*
 * Exposes two POST endpoints for package availability: one lists the packages available for
 * lookup, the other runs an availability check on a posted request. Both pass the calling user's
 * id to the service and wrap the returned rows in a success envelope.
 */
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Services.PackageAvailabilityCheck;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.Package;

[ApiController]
[Route("api/packageavailabilitycheck")]
[Authorize]
public class PackageAvailabilityCheckController : ControllerBase
{
    private readonly IPackageAvailabilityCheckService _service;
    private readonly ICurrentUserAccessor _current;

    public PackageAvailabilityCheckController(IPackageAvailabilityCheckService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Resolves the caller's user id and falls back to 0 when the accessor returns no current user,
    /// so the service always receives a value.
    /// </summary>
    private long Uid() => _current.Current()?.UserId ?? 0;

    [HttpPost("packages")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PackageLookupItemDTO>>>> Packages()
    {
        var rows = await _service.ListPackages(Uid());
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.PackageLookupItemDTO>>(rows));
    }

    [HttpPost("check")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PackageAvailabilityRowDTO>>>> Check(
        [FromBody] Admin.DTO.PackageAvailabilityCheckRequest body)
    {
        var rows = await _service.Check(body, Uid());
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.PackageAvailabilityRowDTO>>(rows));
    }
}
