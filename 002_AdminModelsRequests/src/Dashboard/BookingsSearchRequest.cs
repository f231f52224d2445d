/*
 * Dashboard booking search carrying a single free-text query, Q.
 */
namespace Admin.Models.Requests.Dashboard;

public sealed class BookingsSearchRequest
{
    public string? Q { get; set; }
}
