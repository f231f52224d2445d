/*
 * Filter for listing tour guides, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.TourGuideManagement;

public sealed class ListTourGuideRequest
{
    public bool OnlyActive { get; set; }
}
