/*
 * Handles package administration. Bootstrap data and listing are scoped to a branch taken from the
 * request or the current user, and single packages are fetched, toggled or deleted by id. Saves
 * arrive as multipart forms: the handler unpacks a JSON package field and any uploaded images,
 * fills in branch ids the client left empty, and passes one request to the service. Every result
 * is returned as HTTP 200 with a success or failure envelope.
 */
using System.Text.Json;
using AdminApi.Auth;
using Admin.DTO;
using Admin.Services.Package;
using Admin.Models.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace AdminApi.Controllers.OfflineInventory.Package;

[ApiController]
[Route("api/packagemanagement")]
[Authorize]
public class PackageManagementController : ControllerBase
{
    /// <summary>
    /// Case-insensitive matching lets the form's JSON use camelCase or PascalCase property names
    /// against the DTO.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new() { PropertyNameCaseInsensitive = true };

    private readonly IPackageService _service;
    private readonly ICurrentUserAccessor _current;
    private readonly Microsoft.Extensions.Logging.ILogger<PackageManagementController> _logger;

    public PackageManagementController(IPackageService service, ICurrentUserAccessor current,
        Microsoft.Extensions.Logging.ILogger<PackageManagementController> logger)
    {
        _service = service;
        _current = current;
        _logger = logger;
    }

    [HttpPost("bootstrap")]
    public async Task<ActionResult<ApiResponse<PackageBootstrapDTO>>> Bootstrap()
    {
        var dto = await _service.GetBootstrap(_current.Current()?.IATABranchId);
        return Ok(Envelope.Ok(dto));
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<PackageListItemDTO>>>> GetAll(
        [FromBody] Admin.Models.Requests.Package.ListPackagesRequest body)
    {
        var user = _current.Current();
        // A positive BranchId in the body wins. A null body, or a null or non-positive value,
        // falls back to the user's branch, which may itself be null.
        var branchId = body?.BranchId is > 0 ? body.BranchId : user?.IATABranchId;
        var rows = await _service.GetAll(branchId, user?.BaseCurrency);
        return Ok(Envelope.Ok<IReadOnlyList<PackageListItemDTO>>(rows));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<PackageItemDTO>>> Get(long id)
    {
        var row = await _service.GetById(id);
        if (row is null) return Ok(Envelope.Fail($"Package {id} not found", "404"));
        return Ok(Envelope.Ok(row));
    }

    /// <summary>
    /// The 50,000,000-byte limit applies to the whole multipart body, the JSON field and all images
    /// together.
    /// </summary>
    [HttpPost("save")]
    [RequestSizeLimit(50_000_000)]
    public async Task<ActionResult<ApiResponse<SaveResultLong>>> Save()
    {
        try
        {
            var form = await Request.ReadFormAsync();
            var json = form["package"].FirstOrDefault();
            if (string.IsNullOrEmpty(json))
                return Ok(Envelope.Fail("Missing package payload", "400"));

            // A JSON literal null deserialises to null and is replaced by an empty DTO, so the
            // later steps never see a null package.
            var pkg = JsonSerializer.Deserialize<PackageItemDTO>(json, JsonOpts) ?? new PackageItemDTO();
            var images = new List<UploadedImage>();
            foreach (var f in form.Files)
            {
                // Empty files are skipped. Every other file is buffered fully into memory as a
                // byte array and keeps its original file name.
                if (f.Length == 0) continue;
                using var ms = new MemoryStream();
                await f.CopyToAsync(ms);
                images.Add(new UploadedImage { FileName = f.FileName, Content = ms.ToArray() });
            }

            // When the client sends no branch list, the current user's branch is used if it is
            // positive; otherwise the list stays empty.
            if (string.IsNullOrEmpty(pkg.IATABranchIDs))
            {
                var user = _current.Current();
                if (user?.IATABranchId > 0)
                    pkg.IATABranchIDs = user.IATABranchId.ToString();
            }

            // The primary branch comes from the first comma-separated entry. For example, "12,34"
            // gives 12, while an unparsable first entry such as "x,34" leaves it at 0.
            if (pkg.IataBranchID == 0 && !string.IsNullOrEmpty(pkg.IATABranchIDs))
            {
                var first = pkg.IATABranchIDs.Split(',')[0];
                if (int.TryParse(first, out var b)) pkg.IataBranchID = b;
            }

            var req = new SavePackageRequest { Package = pkg, NewImages = images };
            var r = await _service.Save(req);
            if (!r.Success) return Ok(Envelope.Fail(r.Message, "400"));
            return Ok(Envelope.Ok(new SaveResultLong { Id = r.PackageId }, r.Message));
        }
        catch (Exception ex)
        {
            // Any exception, including malformed JSON, is logged here, and the client receives
            // only the generic "Save failed" message.
            _logger.LogError(ex, "Save package failed");
            return Ok(Envelope.Fail("Save failed", "400"));
        }
    }

    [HttpPost("{id:long}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object>>> Toggle(long id)
    {
        var ok = await _service.ToggleActive(id);
        return Ok(ok ? Envelope.Ok("Toggled") : Envelope.Fail("Failed to toggle package", "400"));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<object>>> Delete(long id)
    {
        var ok = await _service.Delete(id);
        return Ok(ok ? Envelope.Ok("Deleted") : Envelope.Fail("Failed to delete package", "400"));
    }
}
