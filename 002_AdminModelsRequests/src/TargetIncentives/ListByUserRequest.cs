/*
 * Filter for listing target incentives by user name and month, both given as strings.
 */
namespace Admin.Models.Requests.TargetIncentives;

public sealed class ListByUserRequest
{
    public string? UserName { get; set; }
    public string? Month { get; set; }
}
