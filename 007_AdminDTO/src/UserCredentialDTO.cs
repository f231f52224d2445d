/*
 * Holds a user's sign-in record, with a hashed password, contact details and an active flag, plus
 * a list of extended logins that starts empty. Each login has a login type and a token and links
 * back to the user through UserId.
 */
namespace Admin.DTO
{
    public class UserCredentialDTO
    {
        public long UserId { get; set; }
        public string? UserName { get; set; }
        public int UserType { get; set; }
        public bool IsB2bUser { get; set; }
        public string? HashPassword { get; set; }
        public string Email { get; set; } = string.Empty;
        public string? PhoneNumber { get; set; }
        public bool IsActive { get; set; }

        public List<UserLoginsDTO> Logins { get; set; } = new();

    }

    public class UserLoginsDTO
    {
        public long UserExtendedId { get; set; }
        public long UserId { get; set; }
        public int LoginType { get; set; }
        public string Token { get; set; } = string.Empty;
    }
}
