/*
 * Shapes staff messages: a stored message with its sender, text, date and read state; a request
 * that addresses a new message by the recipient's user name; and a result with a success flag and
 * message.
 */
namespace Admin.DTO
{
    public class StaffMessageDTO
    {
        public int MessageId { get; set; }
        public string? UserId { get; set; }
        public string? FromAddress { get; set; }
        public string? Message { get; set; }
        public DateTime? Date { get; set; }
        public bool IsActive { get; set; }
        public bool ReadStatus { get; set; }
    }

    public class StaffMessageSaveRequest
    {
        public string ToUserName { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
    }

    public class StaffMessageSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
    }
}
