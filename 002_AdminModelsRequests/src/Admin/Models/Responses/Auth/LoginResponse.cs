/*
 * Login result pairing a Status string, empty by default, with an optional user.
 */
namespace Admin.Models.Responses.Auth;

public sealed class LoginResponse
{
    public string Status { get; init; } = string.Empty;
    public AdminUserResponse? User { get; init; }
}
