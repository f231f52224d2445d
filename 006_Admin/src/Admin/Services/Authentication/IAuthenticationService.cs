namespace Admin.Services.Authentication;

/// <summary>
/// Service-domain interface for end-user authentication (credential validation, OTP
/// delivery + verification, password change).
/// <para>
/// Lives in Admin.Services, not Admin.Repository, because its inputs are service-level
/// operations (OTP, Google Authenticator, password hashing policy, login attempt tracking)
/// rather than raw DB reads.
/// </para>
/// </summary>
public interface IAuthenticationService
{
    /// <summary>
    /// Full login flow. Resolves to one of <see cref="LoginStatus"/>; on success the
    /// composed user is returned inside the <see cref="LoginResult"/> instead of being
    /// persisted to an HTTP session. The endpoint layer decides how to stash it.
    /// </summary>
    Task<LoginResult> Login(LoginRequest request);

    Task<OtpSendStatus> SendOtp(string userName, string recipientName);
    Task<OtpVerifyResult> VerifyOtp(string userName, string otp, DateTime sessionOtpExpiry);

    /// <summary>
    /// Change-password flow.
    /// <para>
    /// Two branches, chosen by whether the caller supplies a pre-issued reset token:
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// <b>With token (forgot-password reset link):</b> <paramref name="token"/> +
    /// <paramref name="expire"/>. The service verifies the token against the stored
    /// value, checks it hasn't expired (60-min window), then persists the new
    /// password.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// <b>Without token (logged-in change):</b> omit
    /// <paramref name="token"/> and <paramref name="expire"/>. The service skips the
    /// token compare and persists the new password directly. The prior password is
    /// NOT verified here.
    /// </description>
    /// </item>
    /// </list>
    /// Both paths store a SHA-256 hash via UserRepository.UpdateUserPassword.
    /// </para>
    /// </summary>
    Task<string> ChangePassword(
        string userName,
        string newPassword,
        string? token = null,
        string? expire = null);

    /// <summary>
    /// "Forgot my password" step 1 — checks the account exists and requests the reset
    /// details. Returns "Success" when a reset link was produced, otherwise the
    /// "email does not exist" message.
    /// </summary>
    Task<string> ProcessForgotPassword(string email);
}

public enum LoginStatus
{
    Invalid = 0,
    IncorrectPassword = 1,
    UserDeactivated = 2,
    InvalidGoogleOtp = 3,
    LoginWithOtp = 4,
    Success = 5,
}

public enum OtpSendStatus
{
    Failed = 0,
    Blocked = 1,
    Success = 2,
}

public enum OtpVerifyStatus
{
    Failed = 0,
    UserLocked = 1,
    Expired = 2,
    Success = 3,
}
