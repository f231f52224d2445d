/*
 * Filter for listing corporate users by corporate id and an optional user id.
 */
namespace Admin.Models.Requests.CorporateUsers;

public sealed class ListCorporateUsersRequest
{
    public string? CorporateId { get; set; }
    public int? UserId { get; set; }
}
