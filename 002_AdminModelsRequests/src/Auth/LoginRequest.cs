/*
 * Login credentials. Required plus MinLength(1) reject an empty user name or password, while
 * GoogleOtp is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.Auth;

public sealed class LoginRequest
{
    [Required, MinLength(1)]
    public string UserName { get; set; } = string.Empty;

    [Required, MinLength(1)]
    public string Password { get; set; } = string.Empty;

    public string? GoogleOtp { get; set; }
}
