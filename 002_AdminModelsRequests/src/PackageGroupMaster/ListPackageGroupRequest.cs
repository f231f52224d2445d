/*
 * Filter for listing package groups, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.PackageGroupMaster;

public sealed class ListPackageGroupRequest
{
    public bool OnlyActive { get; set; }
}
