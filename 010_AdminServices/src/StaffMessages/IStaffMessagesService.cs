/*
 * Declares the staff-messages board contract: one list query plus three writes, and all three
 * writes report through the same StaffMessageSaveResult type.
 */
using Admin.DTO;

namespace Admin.Services.StaffMessages;

/// <summary>
/// Helpdesk staff-messages board. <c>forUserName</c> is the user whose
/// perspective we're reading from; <c>otherUserName</c> filters to a single
/// thread partner.
/// </summary>
public interface IStaffMessagesService
{
    /// <summary>
    /// The accepted values of type are set by implementations, and both user names are passed as
    /// plain strings.
    /// </summary>
    Task<List<StaffMessageDTO>> List(string type, string forUserName, string otherUserName);

    /// <summary>
    /// Sends a message. Callers pass the sender username.
    /// </summary>
    Task<StaffMessageSaveResult> Send(StaffMessageSaveRequest req, string fromUserName);

    /// <summary>
    /// Deletes a message by id, when the user sent or received it.
    /// </summary>
    Task<StaffMessageSaveResult> Delete(int messageId, string userName);

    /// <summary>
    /// Marks a message read, when the user received it.
    /// </summary>
    Task<StaffMessageSaveResult> MarkRead(int messageId, string userName);
}
