/*
 * Returns every newsletter subscriber from the subscriber service to signed-in staff, as one
 * unfiltered and unpaged list in a success envelope.
 */
using Admin.DTO;
using Admin.Models.Common;
using Admin.Services.NewsletterSubscribers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Crm;

[ApiController]
[Route("api/cms/newslettersubscribers")]
[Authorize]
public class NewsletterSubscribersController : ControllerBase
{
    private readonly INewsletterSubscriberService _service;

    public NewsletterSubscribersController(INewsletterSubscriberService service)
    {
        _service = service;
    }

    [HttpPost("list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<NewsletterSubscriberDTO>>>> List()
    {
        // The action takes no input, so every call asks the service for the full set.
        var rows = await _service.GetAll();
        return Ok(Envelope.Ok<IReadOnlyList<NewsletterSubscriberDTO>>(rows));
    }
}
