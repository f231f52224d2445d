/*
 * Filter for listing users by branch, agency and user id.
 */
namespace Admin.Models.Requests.Users;

public sealed class ListUsersRequest
{
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int UserId { get; set; }
}
