/*
 * Wraps the staff-message repository with input checks and defaults, and turns each write into a
 * StaffMessageSaveResult with a success flag and short message instead of throwing. Delete and
 * MarkRead first read the caller's own message lists and act only when the id is in them.
 */
using Admin.DTO;
using Admin.Repository.StaffMessages;

namespace Admin.Services.StaffMessages
{
    public class StaffMessagesService : IStaffMessagesService
    {
        private readonly IStaffMessagesRepository repository;

        public StaffMessagesService(IStaffMessagesRepository repository)
        {
            this.repository = repository;
        }

        public async Task<List<StaffMessageDTO>> List(string type, string forUserName, string otherUserName)
        {
            // A null, empty or blank type becomes "Inbox" and a null user name becomes an empty
            // string; otherUserName is passed on as given, null included.
            return await repository.List(string.IsNullOrWhiteSpace(type) ? "Inbox" : type, forUserName ?? string.Empty, otherUserName);
        }

        public async Task<StaffMessageSaveResult> Send(StaffMessageSaveRequest req, string fromUserName)
        {
            if (req is null)
            {
                return new StaffMessageSaveResult { Success = false, Message = "Request is required." };
            }

            if (string.IsNullOrWhiteSpace(req.ToUserName))
            {
                return new StaffMessageSaveResult { Success = false, Message = "Recipient is required." };
            }

            if (string.IsNullOrWhiteSpace(req.Message))
            {
                return new StaffMessageSaveResult { Success = false, Message = "Message body is required." };
            }

            // A null sender name is sent as an empty string, and the repository's boolean picks
            // the success or failure result.
            var ok = await repository.Send(req.ToUserName, fromUserName ?? string.Empty, req.Message);
            return ok
                ? new StaffMessageSaveResult { Success = true, Message = "Message sent." }
                : new StaffMessageSaveResult { Success = false, Message = "Send failed." };
        }

        public async Task<StaffMessageSaveResult> Delete(int messageId, string userName)
        {
            if (messageId <= 0)
            {
                return new StaffMessageSaveResult { Success = false, Message = "Invalid id." };
            }

            // The id counts as the caller's only if it appears in their Inbox or Sent list, so two
            // full list reads happen before any delete.
            var own = (await repository.List("Inbox", userName, null)).Concat(await repository.List("Sent", userName, null));
            // An id not found skips the repository delete and leaves affected at 0, giving
            // "Nothing deleted."
            var affected = own.Any(m => m.MessageId == messageId) ? await repository.Delete(messageId) : 0;
            return affected > 0
                ? new StaffMessageSaveResult { Success = true, Message = "Deleted." }
                : new StaffMessageSaveResult { Success = false, Message = "Nothing deleted." };
        }

        public async Task<StaffMessageSaveResult> MarkRead(int messageId, string userName)
        {
            if (messageId <= 0)
            {
                return new StaffMessageSaveResult { Success = false, Message = "Invalid id." };
            }

            // Only Inbox messages qualify, so an id from the caller's Sent list gives "Nothing
            // updated."
            var inbox = await repository.List("Inbox", userName, null);
            var affected = inbox.Any(m => m.MessageId == messageId) ? await repository.MarkRead(messageId) : 0;
            return affected > 0
                ? new StaffMessageSaveResult { Success = true, Message = "Marked read." }
                : new StaffMessageSaveResult { Success = false, Message = "Nothing updated." };
        }
    }
}
