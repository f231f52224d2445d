/*
 * An authorized controller that handles list, save and delete calls for three groups of add-on
 * records: categories, service types and MISC masters. Each action forwards its input to the
 * injected service and wraps the result in an Envelope inside a 200 OK response. Save and delete
 * calls also pass the acting user's id from Uid(), so the service can stamp the change.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.SupplementServices;
using Admin.Services.SupplementServices;
using AdminApi.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.AddOns;

/// <summary>Supplement Services across three groups:
/// (1) Categories,
/// (2) Service types,
/// (3) MISC (masters).
/// Lists and saves take a JSON body; deletes take the id in the route and
/// an optional soft flag in the query.</summary>
[ApiController]
[Route("api/supplementservices")]
[Authorize]
public class SupplementServicesController : ControllerBase
{
    /// <summary>
    /// All data access and validation sit behind this service; the controller only adapts the HTTP
    /// input.
    /// </summary>
    private readonly ISupplementServicesService _svc;
    /// <summary>
    /// Read on every save or delete through Uid(), so each stamp reflects the request's own user.
    /// </summary>
    private readonly ICurrentUserAccessor _current;

    public SupplementServicesController(ISupplementServicesService service,
        ICurrentUserAccessor current)
    {
        _svc = service;
        _current = current;
    }

    /// <summary>Acting user's id for stamping (0 when not authenticated).</summary>
    private long Uid() => _current.Current()?.UserId ?? 0;

    // ----- Categories -----

    [HttpPost("categories/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplementServiceCategoryDTO>>>>
        ListCategories([FromBody] CategoryListRequest body)
    {
        // A missing body or missing fields fall back to Id 0 and ActiveOnly false before the
        // service call.
        var data = await _svc.ListCategories(body?.Id ?? 0, body?.ActiveOnly ?? false);
        // The explicit type argument sets the envelope's payload to the declared read-only list
        // type, whatever collection the service returns.
        return Ok(Envelope.Ok<IReadOnlyList<SupplementServiceCategoryDTO>>(data));
    }

    [HttpPost("categories")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>>
        SaveCategory([FromBody] SupplementServiceCategorySaveRequest body)
    {
        // The body goes to the service unchanged, including when it is null.
        var r = await _svc.SaveCategory(body, Uid());
        return Ok(Envelope.Ok(r));
    }

    /// <summary>
    /// The long constraint keeps non-numeric ids from matching this route; soft is false unless the
    /// query sets it.
    /// </summary>
    [HttpPost("categories/{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>>
        DeleteCategory(long id, [FromQuery] bool soft = false)
    {
        var r = await _svc.DeleteCategory(id, soft, Uid());
        return Ok(Envelope.Ok(r));
    }

    // ----- Service types -----

    [HttpPost("types/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplementServiceTypeDTO>>>>
        ListTypes([FromBody] SupplementServicesTypeListRequest body)
    {
        var data = await _svc.ListTypes(body?.Id ?? 0, body?.ActiveOnly ?? false);
        return Ok(Envelope.Ok<IReadOnlyList<SupplementServiceTypeDTO>>(data));
    }

    /// <summary>Service types whose category is CategoryId. ActiveOnly
    /// defaults to true here.</summary>
    [HttpPost("types/bycategory")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplementServiceTypeDTO>>>>
        ListTypesByCategory([FromBody] TypesByCategoryRequest body)
    {
        // Unlike the other lists, an empty body {} gives CategoryId 0 with ActiveOnly true.
        var data = await _svc.ListTypesByCategory(body?.CategoryId ?? 0, body?.ActiveOnly ?? true);
        return Ok(Envelope.Ok<IReadOnlyList<SupplementServiceTypeDTO>>(data));
    }

    [HttpPost("types")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>>
        SaveType([FromBody] SupplementServiceTypeSaveRequest body)
    {
        var r = await _svc.SaveType(body, Uid());
        return Ok(Envelope.Ok(r));
    }

    [HttpPost("types/{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>>
        DeleteType(long id, [FromQuery] bool soft = false)
    {
        // Follows the same delete pattern as categories, with soft defaulting to false.
        var r = await _svc.DeleteType(id, soft, Uid());
        return Ok(Envelope.Ok(r));
    }

    // ----- MISC masters -----

    [HttpPost("masters/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<SupplementServiceMasterDTO>>>>
        ListMasters([FromBody] MasterListRequest body)
    {
        // Masters are listed by Id alone; this list has no active-only filter.
        var data = await _svc.ListMasters(body?.Id ?? 0);
        return Ok(Envelope.Ok<IReadOnlyList<SupplementServiceMasterDTO>>(data));
    }

    [HttpPost("masters")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>>
        SaveMaster([FromBody] SupplementServiceMasterSaveRequest body)
    {
        var r = await _svc.SaveMaster(body, Uid());
        return Ok(Envelope.Ok(r));
    }

    [HttpPost("masters/{id:long}/delete")]
    public async Task<ActionResult<ApiResponse<SupplementServiceSaveResult>>>
        DeleteMaster(long id, [FromQuery] bool soft = false)
    {
        // The id, the soft flag and the acting user are passed in that order, as in the other
        // deletes.
        var r = await _svc.DeleteMaster(id, soft, Uid());
        return Ok(Envelope.Ok(r));
    }
}
