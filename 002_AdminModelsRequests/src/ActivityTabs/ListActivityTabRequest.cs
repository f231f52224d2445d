/*
 * Filter for listing activity tabs, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.ActivityTabs;

public sealed class ListActivityTabRequest
{
    public bool OnlyActive { get; set; }
}
