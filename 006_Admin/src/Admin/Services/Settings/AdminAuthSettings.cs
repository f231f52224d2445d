namespace Admin.Services.Settings;

/// <summary>
/// Auth-domain configuration the authentication service reads at runtime.
/// </summary>
public class AdminAuthSettings
{
    /// <summary>
    /// Together with <see cref="EnableGoogleAuthenticatorLogin"/>, decides whether login
    /// runs the Google OTP check.
    /// </summary>
    public bool EnableGoogleAuthenticator { get; set; }

    /// <summary>
    /// Gates whether a Google OTP is required at login. Only takes effect when
    /// <see cref="EnableGoogleAuthenticator"/> is also on.
    /// </summary>
    public bool EnableGoogleAuthenticatorLogin { get; set; }

    /// <summary>
    /// When true, a successful password check returns the login-with-OTP status so the
    /// caller can send the user through an OTP challenge. Default false (direct success).
    /// </summary>
    public bool LoginWithOtp { get; set; }

    /// <summary>
    /// Passed to the user repository on login and token-based password checks.
    /// Default true.
    /// </summary>
    public bool IsNewAdmin { get; set; } = true;

    /// <summary>
    /// How long an OTP stays valid after being issued.
    /// </summary>
    public int OtpValidityMinutes { get; set; } = 30;

    /// <summary>
    /// Number of failed OTP attempts after which the account is locked. On each failed
    /// verify the attempt count is incremented and compared with <c>&gt;</c> against this cap.
    /// So with the default cap = 5, lockout fires on the 6th failed attempt.
    /// </summary>
    public int MaxOtpAttempts { get; set; } = 5;

    /// <summary>
    /// Country code stamped on the user as <c>CountryCodeByIP</c> when there is no IP or the
    /// IP-to-country lookup has no match.
    /// </summary>
    public string HomeCountryCode { get; set; } = "KW";

    /// <summary>
    /// Clock-drift tolerance passed to the Google Authenticator PIN check; one step is
    /// 30 seconds.
    /// </summary>
    public int GoogleOtpToleranceSeconds { get; set; } = 60;
}
