/*
 * Serves authorized endpoints to list, view, update, approve and delete group booking enquiries
 * and to read an enquiry's history. Every change goes through the service's Save together with the
 * caller's user name. Approve and Delete read the stored enquiry first and then save it again with
 * only the status changed, so they depend on GetById and Save agreeing on field meanings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models;
using Admin.Models.Common;
using Admin.Models.Requests.InventoryGroupBookingEnquiries;
using Admin.Services.InventoryGroupBookingEnquiry;
using AdminApi.Auth;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Enquiries;

[ApiController]
[Route("api/enquiries/inventorygroupbooking")]
[Microsoft.AspNetCore.Authorization.Authorize]
public class InventoryGroupBookingEnquiriesController : ControllerBase
{
    private readonly IInventoryGroupBookingEnquiryService _service;
    private readonly ICurrentUserAccessor _current;

    public InventoryGroupBookingEnquiriesController(IInventoryGroupBookingEnquiryService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryGroupBookingEnquiryDTO>>>> List([FromBody] ListInventoryGroupBookingEnquiriesRequest? body)
    {
        // A missing body, or missing Status and Priority, becomes 0 for each; Email stays null.
        // For example, posting {} calls GetAll(0, 0, null).
        var r = await _service.GetAll(body?.Status ?? 0, body?.Priority ?? 0, body?.Email);
        return Ok(Envelope.Ok<IReadOnlyList<InventoryGroupBookingEnquiryDTO>>(r));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryGroupBookingEnquiryDTO>>> GetById(long id)
    {
        var r = await _service.GetById(id);
        return Ok(Envelope.Ok(r));
    }

    [HttpPost("{id:long}/history")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryGroupBookingEnquiryHistoryDTO>>>> History(long id)
    {
        var r = await _service.GetHistory(id);
        return Ok(Envelope.Ok<IReadOnlyList<InventoryGroupBookingEnquiryHistoryDTO>>(r));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<InventoryGroupBookingEnquiryActionResult>>> Save([FromBody] InventoryGroupBookingEnquirySaveRequest body)
    {
        // If no current user or user name is resolved, the literal "admin" is recorded as the one
        // who made the change.
        var currentUserName = _current.Current()?.UserName ?? "admin";
        var r = await _service.Save(body, currentUserName);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Approve is a Save that sets GroupEnquiryStatus to 2. It copies priority, remarks and next
    /// follow-up date from the stored record so that they are written back unchanged.
    /// </summary>
    [HttpPost("{id:long}/approve")]
    public async Task<ActionResult<ApiResponse<InventoryGroupBookingEnquiryActionResult>>> Approve(long id)
    {
        var currentUserName = _current.Current()?.UserName ?? "admin";
        var current = await _service.GetById(id);
        // An unknown id still returns HTTP 200, with Success false and "Not found." inside the
        // envelope. Save is never called in that case.
        if (current == null) return Ok(Envelope.Ok(new InventoryGroupBookingEnquiryActionResult { Success = false, Message = "Not found." }));
        var r = await _service.Save(new InventoryGroupBookingEnquirySaveRequest
        {
            GroupEnqId = id,
            GroupEnquiryStatus = 2,
            GroupBookingEnqPriority = current.GroupBookingEnqPriority,
            Remarks = current.Remarks,
            NextFollowUpDate = current.NextFollowUpDate
        }, currentUserName);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Nothing is removed at this layer. Delete saves the enquiry again with GroupEnquiryStatus 5
    /// and carries over the other fields the same way Approve does.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryGroupBookingEnquiryActionResult>>> Delete(long id)
    {
        var currentUserName = _current.Current()?.UserName ?? "admin";
        var current = await _service.GetById(id);
        if (current == null) return Ok(Envelope.Ok(new InventoryGroupBookingEnquiryActionResult { Success = false, Message = "Not found." }));
        var r = await _service.Save(new InventoryGroupBookingEnquirySaveRequest
        {
            GroupEnqId = id,
            GroupEnquiryStatus = 5,
            GroupBookingEnqPriority = current.GroupBookingEnqPriority,
            Remarks = current.Remarks,
            NextFollowUpDate = current.NextFollowUpDate
        }, currentUserName);
        return Ok(Envelope.Ok(r));
    }
}
