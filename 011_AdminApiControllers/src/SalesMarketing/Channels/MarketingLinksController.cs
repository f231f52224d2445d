/*
 * Lists the marketing links for one transaction type and saves or deletes single links. Each call
 * is passed to the marketing link service and its result is wrapped in an OK envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Models.Requests.MarketingLinks;
using Admin.Services.MarketingLinks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Channels;

[ApiController]
[Route("api/offers/marketinglinks")]
[Authorize]
public class MarketingLinksController : ControllerBase
{
    private readonly IMarketingLinkService _svc;

    public MarketingLinksController(IMarketingLinkService service) => _svc = service;

    /// <summary>
    /// A missing body sends transaction type id 0 to the service rather than failing.
    /// </summary>
    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<MarketingLinkDTO>>>> List(
        [FromBody] ListMarketingLinksRequest body)
        => Ok(Envelope.Ok<IReadOnlyList<MarketingLinkDTO>>(await _svc.List(body?.TransactionTypeId ?? 0)));

    [HttpPost("save")]
    public async Task<ActionResult<ApiResponse<MarketingLinkSaveResult>>> Save(
        [FromBody] MarketingLinkSaveRequest body)
        => Ok(Envelope.Ok(await _svc.Save(body)));

    /// <summary>
    /// Ids here are longs, and there is no route for reading a single link.
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<ActionResult<ApiResponse<MarketingLinkSaveResult>>> Delete(long id)
        => Ok(Envelope.Ok(await _svc.Delete(id)));
}
