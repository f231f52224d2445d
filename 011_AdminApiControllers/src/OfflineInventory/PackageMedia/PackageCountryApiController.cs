/*
 * Manages the package country master: it lists the saved countries for the caller's branch, saves
 * a country from a form with an optional image, and toggles a country's active flag. Save copies
 * the form into a service request. Missing names default to empty strings, and the branch defaults
 * to 0 when there is no current user. The response returns the image URL the service reports.
 */
using AdminApi.Auth;
using Admin.Models.Common;
using Admin.Services.PackageCountry;
using Admin.Uploads.Models.PackageMasters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.OfflineInventory.PackageMedia;

[ApiController]
[Route("api/packagecountry")]
[Authorize]
public class PackageCountryApiController : ControllerBase
{
    private readonly IPackageCountryService _service;
    private readonly ICurrentUserAccessor _current;

    public PackageCountryApiController(IPackageCountryService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.PackageCountryDTO>>>> GetAll()
    {
        var rows = await _service.GetSavedCountries(_current.Current()?.IATABranchId);
        return Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.PackageCountryDTO>>(rows));
    }

    /// <summary>
    /// The 10,485,760-byte limit (10 MiB) applies to the whole form, image included.
    /// </summary>
    [HttpPost("save")]
    [RequestSizeLimit(10_485_760)]
    public async Task<ActionResult<ApiResponse<MasterSaveResponse>>> Save([FromForm] CountryFormDTO body)
    {
        var user = _current.Current();
        var req = new SavePackageCountryRequest
        {
            CountryId = body.CountryId,
            CountryName = body.CountryName ?? string.Empty,
            CountryNameArabic = body.CountryArabic ?? string.Empty,
            ExistingImageUrl = body.ImageUrl,
            IataBranchId = user?.IATABranchId ?? 0
        };
        var f = body.Image;
        // Only a non-empty upload is attached to the request; otherwise ExistingImageUrl from the
        // form is the only image information sent.
        if (f is { Length: > 0 })
        {
            var ms = new MemoryStream();
            await f.CopyToAsync(ms);
            // The buffer is rewound after copying so the service reads the image from its start
            // rather than from the end.
            ms.Position = 0;
            req.ImageStream = ms;
            req.ImageOriginalName = f.FileName;
        }

        var r = await _service.SaveCountry(req);
        if (!r.Success) return Ok(Envelope.Fail(r.Message, "400"));
        return Ok(Envelope.Ok(new MasterSaveResponse { ImageUrl = r.ImageUrl }, r.Message));
    }

    [HttpPost("{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(int id)
    {
        var ok = await _service.ToggleActive(id);
        return Ok(ok ? Envelope.Ok("Toggled") : Envelope.Fail("Failed to toggle country", "400"));
    }
}
