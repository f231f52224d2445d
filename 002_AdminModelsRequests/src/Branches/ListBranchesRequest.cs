/*
 * Filter for listing the branches of one company.
 */
namespace Admin.Models.Requests.Branches;

public sealed class ListBranchesRequest
{
    public int CompanyId { get; set; }
}
