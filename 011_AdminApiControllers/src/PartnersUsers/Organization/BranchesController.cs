using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.Branches;
using Admin.Services.Branches;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.PartnersUsers.Organization;

/// <summary>
/// Manages company branches.
/// </summary>
[ApiController]
[Route("api/branches")]
[Authorize]
public class BranchesController : ControllerBase
{
    private readonly IBranchService _svc;

    public BranchesController(IBranchService service) => _svc = service;

    /// <summary>
    /// Bootstrap lookups for the Add/Edit Branch page.
    /// </summary>
    [HttpPost("lookups")]
    public async Task<ActionResult<ApiResponse<BranchLookupsDTO>>> Lookups()
    {
        var body = await _svc.GetBootstrapLookups();
        return Ok(Envelope.Ok(body));
    }

    /// <summary>
    /// Branch units for one company.
    /// </summary>
    [HttpPost("branchunits/{companyId:int}")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<BranchUnitDTO>>>> BranchUnits(int companyId)
    {
        var body = await _svc.GetBranchUnitsByCompany(companyId);
        return Ok(Envelope.Ok<IReadOnlyList<BranchUnitDTO>>(body));
    }

    /// <summary>
    /// Lists all branches for a company.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<IATABranchDTO>>>> GetAll([FromBody] ListBranchesRequest body)
    {
        var items = await _svc.GetByCompany(body?.CompanyId ?? 0);
        return Ok(Envelope.Ok<IReadOnlyList<IATABranchDTO>>(items));
    }

    /// <summary>
    /// Single branch by id. Returns the branch wrapped in <c>ApiResponse&lt;IATABranchDTO&gt;</c>;
    /// callers should null-check on <c>data</c>.
    /// </summary>
    [HttpPost("{id:int}")]
    public async Task<ActionResult<ApiResponse<IATABranchDTO>>> Get(int id)
    {
        var d = await _svc.GetById(id);
        if (d is null) return Ok(Envelope.Fail($"Branch {id} not found", "404"));
        return Ok(Envelope.Ok(d));
    }

    /// <summary>
    /// Add or update a branch. The request maps via <see cref="SaveBranchRequest.ToDto"/>.
    /// </summary>
    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<SaveResult>>> Save([FromBody] SaveBranchRequest request)
    {
        var user = User?.Identity?.Name;
        var ip = HttpContext.Connection.RemoteIpAddress?.ToString();
        var r = await _svc.Save(request.ToDto(), user, ip);
        if (!r.Success) return Ok(Envelope.Fail(r.Message));
        return Ok(Envelope.Ok(new SaveResult { Id = r.IATABranchId }, r.Message));
    }

    /// <summary>
    /// Upload the branch certificate file. Multipart field name is <c>file</c>.
    /// </summary>
    [HttpPost("{id:int}/uploadcertificate")]
    [RequestSizeLimit(10 * 1024 * 1024)] // 10 MB ceiling.
    public async Task<ActionResult<ApiResponse<Admin.Models.Responses.Branches.CertificateUploadResponse>>> UploadCertificate(int id, IFormFile? file)
    {
        if (file == null || file.Length == 0)
            return Ok(Envelope.Fail("No file uploaded"));

        using var ms = new MemoryStream();
        await file.CopyToAsync(ms);
        ms.Position = 0;

        var r = await _svc.SaveCertificateFileAsync(id, ms, file.FileName, HttpContext.RequestAborted);
        if (!r.Success) return Ok(Envelope.Fail(r.Message));
        return Ok(Envelope.Ok(new Admin.Models.Responses.Branches.CertificateUploadResponse { Url = r.Url }, r.Message));
    }

    /// <summary>
    /// Toggle Active flag.
    /// </summary>
    [HttpPost("{id:int}/toggleactive")]
    public async Task<ActionResult<ApiResponse<object?>>> Toggle(int id)
    {
        var ok = await _svc.ToggleActive(id);
        if (!ok) return Ok(Envelope.Fail("Failed to toggle branch"));
        return Ok(Envelope.Ok("Toggled"));
    }
}
