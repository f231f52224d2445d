/*
 * Carries the company id whose roles and branches are fetched.
 */
namespace Admin.Models.Requests.Roles;

public sealed class GetRolesBranchesRequest
{
    public int CompanyId { get; set; }
}
