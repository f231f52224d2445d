/*
 * Page list request with an optional PageName filter that may be null.
 */
namespace Admin.Models.Requests.CmsAdmin;

public sealed class ListCmsAdminRequest
{
    public string? PageName { get; set; }
}
