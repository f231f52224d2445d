/*
 * Filter for listing staff messages by type and other user name.
 */
namespace Admin.Models.Requests.StaffMessages;

public sealed class ListStaffMessagesRequest
{
    public string? Type { get; set; }
    public string? OtherUserName { get; set; }
}
