/*
 * Manages which suppliers are active per sales channel as a grid: reads list channels and load the
 * grid for a property type and branch, and save writes edited rows back. Each action needs a
 * resolved current user and a named permission, enforced by attributes rather than in the method
 * bodies, so no user accessor is held here.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.SupplierActivation;
using Admin.Services.SupplierActivation;
using AdminApi.Filters;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SupplierApis.Suppliers;

/// <summary>
/// Supplier Activation (PG Settings matrix).
/// Permission codes: "View PGSettings" for reads; Save accepts "Save PGSettings" or "Edit PGSettings".
/// </summary>
[ApiController]
[Route("api/supplieractivation")]
[Authorize]
[RequireCurrentUser]
public class SupplierActivationController : ControllerBase
{
    private readonly ISupplierActivationService _service;

    public SupplierActivationController(ISupplierActivationService service)
    {
        _service = service;
    }

    [HttpPost("channels")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SalesChannelDTO>>>> Channels()
    {
        var data = await _service.GetSalesChannels();
        return Ok(Envelope.Ok<IReadOnlyList<SalesChannelDTO>>(data));
    }

    [HttpPost("load")]
    [RequirePermission("View PGSettings")]
    public async Task<ActionResult<ApiResponse<SupplierActivationGrid>>> Load(
        [FromBody] LoadSupplierActivationRequest? body)
    {
        // A null body or missing fields load with property type 0 and branch 0.
        var data = await _service.LoadGrid(body?.PropertyType ?? 0, body?.BranchId ?? 0);
        return Ok(Envelope.Ok(data));
    }

    [HttpPost("save")]
    [RequirePermission("Save PGSettings", "Edit PGSettings")]
    public async Task<ActionResult<ApiResponse<object>>> Save([FromBody] SaveSupplierActivationRequest body)
    {
        if (!ModelState.IsValid)
        {
            return Ok(Envelope.Fail("Validation failed"));
        }

        // The rows are a deferred projection copying each HapId and its channel flags into service
        // input types; it runs only when the service enumerates it.
        var rows = body.Rows.Select(r => new SupplierActivationRowInput
        {
            HapId = r.HapId,
            Chanels = r.Chanels.Select(c => new SupplierActivationChannelInput
            {
                ChanelID = c.ChanelID,
                IsActive = c.IsActive
            }).ToList()
        });

        var affected = await _service.Save(body.PropertyType, body.BranchId, rows);
        // Zero affected rows is reported as a failure, so a save that changes nothing returns Save
        // failed.
        if (affected <= 0)
        {
            return Ok(Envelope.Fail("Save failed"));
        }

        return Ok(Envelope.Ok("Saved"));
    }
}
