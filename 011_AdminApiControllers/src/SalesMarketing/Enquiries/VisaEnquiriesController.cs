/*
 * Serves visa enquiry reads and writes for signed-in staff, all through one enquiry service.
 * Listing, lookup and history only forward their input to the service. Save, approve and delete
 * all end in the same Save call, tagged with the acting user's name. Approve and delete first load
 * the current row and rebuild a save request from it, so a status change is written the same way
 * as an edit.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.VisaEnquiries;
using Admin.Services.VisaEnquiry;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Enquiries;

[ApiController]
[Route("api/enquiries/visa")]
[Authorize]
public class VisaEnquiriesController : ControllerBase
{
    private readonly IVisaEnquiryService _service;
    private readonly ICurrentUserAccessor _current;

    public VisaEnquiriesController(IVisaEnquiryService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<VisaEnquiryDTO>>>> List([FromBody] ListVisaEnquiriesRequest? body)
    {
        // With no body, the service gets status 0, priority 0 and a null email.
        var rows = await _service.GetAll(body?.Status ?? 0, body?.Priority ?? 0, body?.Email);
        return Ok(Envelope.Ok<IReadOnlyList<VisaEnquiryDTO>>(rows));
    }

    /// <summary>
    /// Reads use POST, and an unknown id still returns a success envelope carrying a null row.
    /// </summary>
    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<VisaEnquiryDTO?>>> GetById(long id)
    {
        var row = await _service.GetById(id);
        return Ok(Envelope.Ok(row));
    }

    [HttpPost("{id:long}/history")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<VisaEnquiryHistoryDTO>>>> History(long id)
    {
        var rows = await _service.GetHistory(id);
        return Ok(Envelope.Ok<IReadOnlyList<VisaEnquiryHistoryDTO>>(rows));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<VisaEnquiryActionResult>>> Save([FromBody] VisaEnquirySaveRequest body)
    {
        // Falls back to "admin" when there is no current user or the user has no user name.
        var user = _current.Current()?.UserName ?? "admin";
        var res = await _service.Save(body, user);
        return Ok(Envelope.Ok(res));
    }

    [HttpPost("{id:long}/approve")]
    public async Task<ActionResult<ApiResponse<VisaEnquiryActionResult>>> Approve(long id)
    {
        var user = _current.Current()?.UserName ?? "admin";
        var row = await _service.GetById(id);
        // A missing enquiry returns HTTP 200 with Success false and the message "Not found.", not
        // a 404.
        if (row is null)
            return Ok(Envelope.Ok(new VisaEnquiryActionResult { Success = false, Message = "Not found." }));
        // Copies the stored priority, remarks and follow-up date into the request, so the only
        // field this save changes is the status, which it sets to 2.
        var req = new VisaEnquirySaveRequest
        {
            VisaEnquiryId = id,
            VisaEnquiryStatus = 2,
            VisaEnquiryPriority = row.VisaEnquiryPriority,
            Remarks = row.Remarks,
            NextFollowUpDate = row.NextFollowUpDate
        };
        var res = await _service.Save(req, user);
        return Ok(Envelope.Ok(res));
    }

    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<VisaEnquiryActionResult>>> Delete(long id)
    {
        var user = _current.Current()?.UserName ?? "admin";
        var row = await _service.GetById(id);
        if (row is null)
            return Ok(Envelope.Ok(new VisaEnquiryActionResult { Success = false, Message = "Not found." }));
        // Nothing is removed here: the enquiry is saved again with status 5, and its other fields
        // stay unchanged.
        var req = new VisaEnquirySaveRequest
        {
            VisaEnquiryId = id,
            VisaEnquiryStatus = 5,
            VisaEnquiryPriority = row.VisaEnquiryPriority,
            Remarks = row.Remarks,
            NextFollowUpDate = row.NextFollowUpDate
        };
        var res = await _service.Save(req, user);
        return Ok(Envelope.Ok(res));
    }
}
