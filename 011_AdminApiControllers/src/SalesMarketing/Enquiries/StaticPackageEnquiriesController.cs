/*
 * Exposes static package enquiries to signed-in staff through two actions: a POST list filtered by
 * an optional validity window, and a DELETE by numeric id. Each action passes its input straight
 * to the enquiry service and wraps the result in a success envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.StaticPackageEnquiries;
using Admin.Services.StaticPackageEnquiry;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Enquiries;

[ApiController]
[Route("api/enquiries/staticpackage")]
[Authorize]
public class StaticPackageEnquiriesController : ControllerBase
{
    private readonly IStaticPackageEnquiryService _service;

    public StaticPackageEnquiriesController(IStaticPackageEnquiryService service)
    {
        _service = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<StaticPackageEnquiryDTO>>>> List(
        [FromBody] ListStaticPackageEnquiriesRequest? body)
    {
        // A missing body sends null for both bounds, and the rows are returned exactly as the
        // service gives them.
        var rows = await _service.GetAll(body?.ValidFrom, body?.ValidTo);
        return Ok(Envelope.Ok<IReadOnlyList<StaticPackageEnquiryDTO>>(rows));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<StaticPackageEnquiryActionResult>>> Delete(long id)
    {
        var res = await _service.Delete(id);
        return Ok(Envelope.Ok(res));
    }
}
