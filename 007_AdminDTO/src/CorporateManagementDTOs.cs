/*
 * Carries corporate accounts and their users: a list row for corporate users, an option naming one
 * corporate, a request to save a corporate id, a request to save a corporate user with email and
 * password, and a result with a success flag and message.
 */
namespace Admin.DTO
{
    public class CorporateUserListItemDTO
    {
        public int UserId { get; set; }
        public string? UserName { get; set; }
        public int UserType { get; set; }
        public string? Name { get; set; }
        public string? CorporateId { get; set; }
        public bool IsActive { get; set; }
    }

    public class CorporateOptionDTO
    {
        public string? Corporate { get; set; }
    }

    public class CorporateSaveRequest
    {
        public string CorporateId { get; set; } = string.Empty;
    }

    public class CorporateSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
    }

    public class CorporateUserSaveRequest
    {
        public int UserId { get; set; }
        /// <summary>
        /// These request strings start empty rather than null.
        /// </summary>
        public string CorporateId { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }
}
