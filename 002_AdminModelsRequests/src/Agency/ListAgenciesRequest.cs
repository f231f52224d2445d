/*
 * Filter for listing agencies by branch, id or name, with MaxRows defaulting to 100.
 */
namespace Admin.Models.Requests.Agency;

public sealed class ListAgenciesRequest
{
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public int MaxRows { get; set; } = 100;
}
