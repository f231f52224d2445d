/*
 * Guide list request with one optional Location filter, null when omitted.
 */
namespace Admin.Models.Requests.UmrahGuide;

public sealed class ListUmrahGuideRequest
{
    public string? Location { get; set; }
}
