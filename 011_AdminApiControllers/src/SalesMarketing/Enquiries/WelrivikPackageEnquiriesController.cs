/*
 * Serves authorized endpoints to list package enquiries, read one enquiry's itinerary, approve one
 * and delete one. Each action hands its input straight to the injected enquiry service and wraps
 * the result in Envelope.Ok. The current user is never read, so no caller name or agency reaches
 * the service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models;
using Admin.Models.Common;
using Admin.Services.WelrivikPackageEnquiry;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Enquiries;

[ApiController]
[Route("api/cms/welrivikpackageenquiries")]
[Microsoft.AspNetCore.Authorization.Authorize]
public class WelrivikPackageEnquiriesController : ControllerBase
{
    private readonly IWelrivikPackageEnquiryService _service;

    public WelrivikPackageEnquiriesController(IWelrivikPackageEnquiryService service) { _service = service; }

    /// <summary>
    /// Takes no request body and applies no filter. Like the other read routes it is bound to POST.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<WelrivikPackageEnquiryDTO>>>> List()
    {
        var r = await _service.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<WelrivikPackageEnquiryDTO>>(r));
    }

    [HttpPost("{id:long}/itinerary")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<WelrivikPackageItineraryDTO>>>> Itinerary(long id)
    {
        var r = await _service.GetItinerary(id);
        return Ok(Envelope.Ok<IReadOnlyList<WelrivikPackageItineraryDTO>>(r));
    }

    /// <summary>
    /// The service's action result comes back unchanged inside a 200 response, so a failed approve
    /// or delete shows only in that result's fields.
    /// </summary>
    [HttpPost("{id:long}/approve")]
    public async Task<ActionResult<ApiResponse<WelrivikPackageEnquiryActionResult>>> Approve(long id)
    {
        var r = await _service.Approve(id);
        return Ok(Envelope.Ok(r));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<WelrivikPackageEnquiryActionResult>>> Delete(long id)
    {
        var r = await _service.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
