/*
 * Filter for listing packages, with an optional branch id.
 */
namespace Admin.Models.Requests.Package;

public sealed class ListPackagesRequest
{
    public int? BranchId { get; set; }
}
