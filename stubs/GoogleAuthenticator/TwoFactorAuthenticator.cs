/*
 * Stand-in for the Google.Authenticator package (not served here): only the member that
 * 006 AuthenticationService calls. The TOTP check itself is handed on to Otp.NET.
 */
using System.Text;
using OtpNet;

namespace Google.Authenticator;

public class TwoFactorAuthenticator
{
    /// <summary>
    /// True when the code is the 30-second TOTP of the secret at a step within the tolerance.
    /// A secret that is not base32 is taken as its UTF-8 bytes.
    /// </summary>
    public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, TimeSpan timeTolerance, bool secretIsBase32)
    {
        var key = secretIsBase32 ? Base32Encoding.ToBytes(accountSecretKey) : Encoding.UTF8.GetBytes(accountSecretKey);
        var steps = (int)(timeTolerance.TotalSeconds / 30);
        return new Totp(key).VerifyTotp(twoFactorCodeFromClient.Trim(), out _, new VerificationWindow(steps, steps));
    }
}
