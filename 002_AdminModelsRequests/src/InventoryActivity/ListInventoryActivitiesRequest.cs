/*
 * Filter for listing inventory activities by contract name, activity name and branch, with an
 * OnlyActive flag.
 */
namespace Admin.Models.Requests.InventoryActivity;

public sealed class ListInventoryActivitiesRequest
{
    public string? ActivityContractName { get; set; }
    public string? ActivityName { get; set; }
    public int IataBranchId { get; set; }
    public bool OnlyActive { get; set; }
}
