/*
 * Filter for listing B2C users; IsRegisteredUser defaults to 1 when the caller omits it.
 */
namespace Admin.Models.Requests.Users;

public sealed class ListB2CUsersRequest
{
    public int IsRegisteredUser { get; set; } = 1;
    /// <summary>Name &amp; email search term.</summary>
    public string? NameEmail { get; set; }
    public int AgencyId { get; set; }
}
