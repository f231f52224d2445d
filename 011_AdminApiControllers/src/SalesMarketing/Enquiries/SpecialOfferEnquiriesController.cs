/*
 * Serves authorized endpoints to list special offer enquiries within an optional validity range
 * and to delete one by id. Both pass their input to the injected service and wrap the result in
 * Envelope.Ok. No user details are sent with a delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models;
using Admin.Models.Common;
using Admin.Models.Requests.SpecialOfferEnquiries;
using Admin.Services.SpecialOfferEnquiry;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Enquiries;

[ApiController]
[Route("api/offers/specialofferenquiries")]
[Microsoft.AspNetCore.Authorization.Authorize]
public class SpecialOfferEnquiriesController : ControllerBase
{
    private readonly ISpecialOfferEnquiryService _service;

    public SpecialOfferEnquiriesController(ISpecialOfferEnquiryService service) { _service = service; }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SpecialOfferEnquiryDTO>>>> List([FromBody] ListSpecialOfferEnquiriesRequest? body)
    {
        // With no body, both bounds are null and the service receives GetAll(null, null).
        var r = await _service.GetAll(body?.ValidFrom, body?.ValidTo);
        return Ok(Envelope.Ok<IReadOnlyList<SpecialOfferEnquiryDTO>>(r));
    }

    /// <summary>
    /// Unlike the inventory controllers, this calls the service's Delete directly instead of saving
    /// a status.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<SpecialOfferEnquiryActionResult>>> Delete(long id)
    {
        var r = await _service.Delete(id);
        return Ok(Envelope.Ok(r));
    }
}
