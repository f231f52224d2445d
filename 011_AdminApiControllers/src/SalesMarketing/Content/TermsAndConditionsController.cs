/*
 * Handles terms-and-conditions maintenance over HTTP. Reads use POST, and every action answers 200
 * OK with the result wrapped in an envelope. Category actions, and listing, toggling or deleting
 * entries, go to the terms service. Saving an entry goes to the general CMS page service, with the
 * page name fixed by this controller.
 */
using Admin.Models.Common;
using Admin.Services.CmsPages;
using Admin.Services.TermsAndConditions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace AdminApi.Controllers.SalesMarketing.Content;

[ApiController]
[Route("api/cms/termsandconditions")]
[Authorize]
public class TermsAndConditionsController : ControllerBase
{
    private readonly ITermsAndConditionsService _tc;
    private readonly ICmsPageService _cms;
    /// <summary>
    /// SaveEntry writes this page name onto each request before the CMS save. Listing, toggling and
    /// deleting entries do not use it and go through the terms service instead.
    /// </summary>
    private const string PageName = "TermsAndConditions";

    public TermsAndConditionsController(
        ITermsAndConditionsService termsAndConditionsService,
        ICmsPageService cmsPageService)
    {
        _tc = termsAndConditionsService;
        _cms = cmsPageService;
    }

    // ----- categories ----------------------------------------------------

    [HttpPost("categories/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.TermsCategoryDTO>>>> ListCategories()
        => Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.TermsCategoryDTO>>(await _tc.GetCategories()));

    [HttpPost("categories/{id:int}")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.TermsCategoryDTO>>> GetCategoryById(int id)
        => Ok(Envelope.Ok(await _tc.GetCategoryById(id)));

    [HttpPost("categories")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.TermsCategorySaveResult>>> SaveCategory(
        [FromBody] Admin.DTO.TermsCategorySaveRequest body)
        => Ok(Envelope.Ok(await _tc.SaveCategory(body)));

    [HttpPost("categories/{id:int}/toggle")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.TermsCategorySaveResult>>> ToggleCategory(int id)
        => Ok(Envelope.Ok(await _tc.ToggleCategory(id)));

    [HttpDelete("categories/{id:int}")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.TermsCategorySaveResult>>> DeleteCategory(int id)
        => Ok(Envelope.Ok(await _tc.DeleteCategory(id)));

    // ----- entries (CMS items, PageName = TermsAndConditions) ------------

    [HttpPost("entries/list")]
    public async Task<ActionResult<ApiResponse<IReadOnlyList<Admin.DTO.TermsEntryDTO>>>> ListEntries()
        => Ok(Envelope.Ok<IReadOnlyList<Admin.DTO.TermsEntryDTO>>(await _tc.GetEntries()));

    [HttpPost("entries")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.CmsPageItemSaveResult>>> SaveEntry(
        [FromBody] Admin.DTO.CmsPageItemSaveRequest body)
    {
        // A null body is never sent to the service. The caller gets a successful HTTP response
        // whose result has Success false and a message, so clients must check Success rather than
        // the status code.
        if (body is null)
            return Ok(Envelope.Ok<Admin.DTO.CmsPageItemSaveResult>(
                new Admin.DTO.CmsPageItemSaveResult { Success = false, Message = "Request is required." }));

        // Replaces any page name the client sent, so this route can only save items for the terms
        // page.
        body.PageName = PageName;
        return Ok(Envelope.Ok(await _cms.Save(body)));
    }

    /// <summary>
    /// The route binds a long id, but the terms service takes an int, so an id outside the int range
    /// is not found and any other is converted with an explicit cast. The response reuses the
    /// category save-result type.
    /// </summary>
    [HttpPost("entries/{id:long}/toggle")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.TermsCategorySaveResult>>> ToggleEntry(long id)
    {
        if (id < int.MinValue || id > int.MaxValue)
            return NotFound();
        return Ok(Envelope.Ok(await _tc.ToggleEntry((int)id)));
    }

    [HttpDelete("entries/{id:long}")]
    public async Task<ActionResult<ApiResponse<Admin.DTO.TermsCategorySaveResult>>> DeleteEntry(long id)
    {
        if (id < int.MinValue || id > int.MaxValue)
            return NotFound();
        return Ok(Envelope.Ok(await _tc.DeleteEntry((int)id)));
    }
}
