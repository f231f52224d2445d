/*
 * Filter for listing target incentives for a single agency.
 */
namespace Admin.Models.Requests.TargetIncentives;

public sealed class ListTargetIncentivesRequest
{
    public int AgencyId { get; set; }
}
