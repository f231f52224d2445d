/*
 * Filter for listing branch units by unit type and a long unit id.
 */
namespace Admin.Models.Requests.BranchUnits;

public sealed class ListBranchUnitsRequest
{
    public int BranchUnitType { get; set; }
    public long BranchUnitId { get; set; }
}
