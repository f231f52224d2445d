/*
 * Serves authorized endpoints to list, view, update, approve and delete package enquiries and to
 * read their history. It works like the group booking controller, but every Save also receives the
 * caller's agency id. Approve and Delete reload the stored enquiry and save it again with only the
 * status changed. When no user is resolved, the user name falls back to "admin" and the agency id
 * to 0.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Models;
using Admin.Models.Common;
using Admin.Models.Requests.InventoryPackageEnquiries;
using Admin.Services.InventoryPackageEnquiry;
using AdminApi.Auth;
using Microsoft.AspNetCore.Mvc;
using System.Linq;

namespace AdminApi.Controllers.SalesMarketing.Enquiries;

[ApiController]
[Route("api/enquiries/inventorypackage")]
[Microsoft.AspNetCore.Authorization.Authorize]
public class InventoryPackageEnquiriesController : ControllerBase
{
    private readonly IInventoryPackageEnquiryService _service;
    private readonly ICurrentUserAccessor _current;

    public InventoryPackageEnquiriesController(IInventoryPackageEnquiryService service, ICurrentUserAccessor current)
    {
        _service = service;
        _current = current;
    }

    /// <summary>
    /// Only the first entry of the user's AgencyId sequence is used: with agencies [12, 40] the
    /// result is 12. It is 0 when there is no current user or the sequence is empty.
    /// </summary>
    private int CurrentAgencyId()
    {
        var u = _current.Current();
        return u == null ? 0 : u.AgencyId.FirstOrDefault();
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryPackageEnquiryDTO>>>> List([FromBody] ListInventoryPackageEnquiriesRequest? body)
    {
        // ContractNo and Email pass through as null when absent, while Status and Priority default
        // to 0.
        var r = await _service.GetAll(body?.ContractNo, body?.Status ?? 0, body?.Priority ?? 0, body?.Email);
        return Ok(Envelope.Ok<IReadOnlyList<InventoryPackageEnquiryDTO>>(r));
    }

    [HttpPost("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryPackageEnquiryDTO>>> GetById(long id)
    {
        var r = await _service.GetById(id);
        return Ok(Envelope.Ok(r));
    }

    [HttpPost("{id:long}/history")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<InventoryPackageEnquiryHistoryDTO>>>> History(long id)
    {
        var r = await _service.GetHistory(id);
        return Ok(Envelope.Ok<IReadOnlyList<InventoryPackageEnquiryHistoryDTO>>(r));
    }

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<InventoryPackageEnquiryActionResult>>> Save([FromBody] InventoryPackageEnquirySaveRequest body)
    {
        // The name and the agency are resolved separately, so the user accessor is called twice.
        var currentUserName = _current.Current()?.UserName ?? "admin";
        var agencyId = CurrentAgencyId();
        var r = await _service.Save(body, currentUserName, agencyId);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Approve saves PackageEnquiryStatus 2 and copies priority, remarks and follow-up date from
    /// the stored enquiry.
    /// </summary>
    [HttpPost("{id:long}/approve")]
    public async Task<ActionResult<ApiResponse<InventoryPackageEnquiryActionResult>>> Approve(long id)
    {
        var currentUserName = _current.Current()?.UserName ?? "admin";
        var current = await _service.GetById(id);
        // A missing enquiry gives a 200 response with Success false, and it does so before the
        // agency is looked up.
        if (current == null) return Ok(Envelope.Ok(new InventoryPackageEnquiryActionResult { Success = false, Message = "Not found." }));
        var agencyId = CurrentAgencyId();
        var r = await _service.Save(new InventoryPackageEnquirySaveRequest
        {
            PackageEnquiryId = id,
            PackageEnquiryStatus = 2,
            PackageEnquiryPriority = current.PackageEnquiryPriority,
            Remarks = current.Remarks,
            NextFollowUpDate = current.NextFollowUpDate
        }, currentUserName, agencyId);
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// Delete only rewrites the enquiry with PackageEnquiryStatus 5, so a deleted enquiry is still
    /// handled through Save.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<InventoryPackageEnquiryActionResult>>> Delete(long id)
    {
        var currentUserName = _current.Current()?.UserName ?? "admin";
        var current = await _service.GetById(id);
        if (current == null) return Ok(Envelope.Ok(new InventoryPackageEnquiryActionResult { Success = false, Message = "Not found." }));
        var agencyId = CurrentAgencyId();
        var r = await _service.Save(new InventoryPackageEnquirySaveRequest
        {
            PackageEnquiryId = id,
            PackageEnquiryStatus = 5,
            PackageEnquiryPriority = current.PackageEnquiryPriority,
            Remarks = current.Remarks,
            NextFollowUpDate = current.NextFollowUpDate
        }, currentUserName, agencyId);
        return Ok(Envelope.Ok(r));
    }
}
