/*
 * Contract for staff messages: list by type with optional user names, send a message between two
 * users, and delete or mark read by int message id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.StaffMessages;

public interface IStaffMessagesRepository
{
    Task<List<StaffMessageDTO>> List(string type, string? forUserName, string? otherUserName);
    Task<bool> Send(string toUserName, string fromUserName, string message);
    Task<int> Delete(int messageId);
    Task<int> MarkRead(int messageId);
}
