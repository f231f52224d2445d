/*
 * Page list request with an optional PageName filter that may be null.
 */
namespace Admin.Models.Requests.AboutUs;

public sealed class ListAboutUsRequest
{
    public string? PageName { get; set; }
}
