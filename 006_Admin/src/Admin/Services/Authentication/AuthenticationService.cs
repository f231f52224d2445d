using System.Security.Cryptography;
using Admin.Repository.IATABranch;
using Admin.Repository.IPSettings;
using Admin.Repository.User;
using Admin.Repository.UserCredential;
using Admin.Services.Security;
using Admin.Services.Settings;
using Google.Authenticator;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Admin.Services.Authentication;

/// <summary>
/// Authentication flows: credential validation, OTP issuance and verification,
/// password change and forgot-password. Runtime flags come from
/// <see cref="AdminAuthSettings"/>.
/// </summary>
public class AuthenticationService : IAuthenticationService
{
    private readonly IUserCredentialRepository _userCredentialRepository;
    private readonly IUserRepository _userRepository;
    private readonly IIATABranchRepository _iataBranchRepository;
    private readonly IIPSettingsRepository _ipSettingsRepository;
    private readonly ILogger<AuthenticationService> _logger;
    private readonly AdminAuthSettings _settings;

    public AuthenticationService(
        IUserCredentialRepository userCredentialRepository,
        IUserRepository userRepository,
        IIATABranchRepository iataBranchRepository,
        IIPSettingsRepository ipSettingsRepository,
        IOptions<AdminAuthSettings> settings,
        ILogger<AuthenticationService> logger)
    {
        _userCredentialRepository = userCredentialRepository;
        _userRepository = userRepository;
        _iataBranchRepository = iataBranchRepository;
        _ipSettingsRepository = ipSettingsRepository;
        _logger = logger;
        _settings = settings.Value;
    }

    public async Task<LoginResult> Login(LoginRequest request)
    {
        if (request is null || string.IsNullOrWhiteSpace(request.UserName) || string.IsNullOrWhiteSpace(request.Password))
        {
            return LoginResult.Of(LoginStatus.Invalid);
        }

        // Google Authenticator check runs BEFORE the password check: an invalid G_OTP
        // short-circuits before any credential lookup. Only runs when both flags are on.
        if (_settings.EnableGoogleAuthenticator && _settings.EnableGoogleAuthenticatorLogin)
        {
            var gaDetails = await _userRepository.GetAuthenticatorDetails(request.UserName);
            if (gaDetails is null || string.IsNullOrEmpty(gaDetails.UserKey))
            {
                return LoginResult.Of(LoginStatus.InvalidGoogleOtp);
            }

            var tfa = new TwoFactorAuthenticator();
            // GoogleOtpToleranceSeconds sets the accepted clock-drift window.
            var valid = !string.IsNullOrEmpty(request.GoogleOtp)
                && tfa.ValidateTwoFactorPIN(gaDetails.UserKey, request.GoogleOtp, 
                    TimeSpan.FromSeconds(_settings.GoogleOtpToleranceSeconds), false);
            if (!valid)
            {
                return LoginResult.Of(LoginStatus.InvalidGoogleOtp);
            }
        }

        var userName = request.UserName.Trim();
        var password = request.Password.Trim();

        // The stored hash is what CheckUserLogin compares. Legacy SHA256 and MD5 hashes: if the
        // stored hash isn't a salted one of the password, check them — on match, silently upgrade
        // the stored hash to a salted one and proceed.
        var credential = await _userCredentialRepository.GetUserCredentials(userName);
        var salted = PasswordHasher.Verify(password, credential?.HashPassword);
        var hashPassword = salted || PasswordHasher.Sha256(password) == credential?.HashPassword
            ? credential!.HashPassword! : PasswordHasher.Hash(password);
        if (credential is not null && credential.IsActive && !salted)
        {
            if (hashPassword == credential.HashPassword || PasswordHasher.Md5(password) == credential.HashPassword)
            {
                hashPassword = PasswordHasher.Hash(password);
                await _userCredentialRepository.UpdateUserPasswordByUserName(userName, hashPassword);
            }
            else
            {
                return LoginResult.Of(LoginStatus.IncorrectPassword);
            }
        }

        var user = await _userRepository.CheckUserLogin(userName, hashPassword, true, _settings.IsNewAdmin);

        if (user is null)
        {
            return LoginResult.Of(LoginStatus.Invalid);
        }

        // Defense-in-depth re-verification. CheckUserLogIn already filters by password, but
        // the public Login method does not trust it.
        if (user.Password != hashPassword)
        {
            return LoginResult.Of(LoginStatus.Invalid);
        }

        if (user.IsActive is false)
        {
            return LoginResult.Of(LoginStatus.UserDeactivated);
        }

        // Branch attachment: picks up DecimalPoints and CurrencyCode from the user's branch.
        // When the branch id doesn't resolve, DecimalPlaces / BaseCurrency stay as the
        // user record had them.
        Admin.DTO.IATABranchDTO? iataBranch = null;
        if (user.IATABranchId > 0)
        {
            iataBranch = await _iataBranchRepository.GetIATAbranchesWithID(user.IATABranchId);
            if (iataBranch is not null)
            {
                user.DecimalPlaces = iataBranch.DecimalPoints;
                user.BaseCurrency = iataBranch.CurrencyCode;
            }
        }

        user.UserBrowserAgent = request.UserAgent;
        user.UserIpAddress = request.IpAddress;
        user.UserMappingAgencyList = await _userRepository.GetUserMultiAgencyByUserId(user.IATABranchId, user.UserId);

        user.PermissionIds = (await _userRepository.GetPermissionIdsForUser(user.UserId)).ToList();

        // Falls back to the configured HomeCountryCode when there is no IP or the lookup
        // returns no country (null or empty).
        if (!string.IsNullOrEmpty(request.IpAddress))
        {
            var ipSettings = await _ipSettingsRepository.SelectCountryCodebyIp(request.IpAddress);
            user.CountryCodeByIP = string.IsNullOrEmpty(ipSettings?.Country)
                ? _settings.HomeCountryCode
                : ipSettings!.Country;
        }
        else
        {
            user.CountryCodeByIP = _settings.HomeCountryCode;
        }

        try
        {
            await _userRepository.InsertGalvazoLoginSession(new Admin.DTO.LoginSessionDTO
            {
                UserName = user.UserName,
                Event = "Login",
                IpAddress = request.IpAddress,
                RoleId = user.Roles is { Count: > 0 } ? user.Roles[0].RoleID : 0,
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to insert login session for {UserName}", user.UserName);
        }

        if (_settings.LoginWithOtp)
        {
            return new LoginResult
            {
                Status = LoginStatus.LoginWithOtp,
                User = user,
                IATABranch = iataBranch,
            };
        }

        return new LoginResult
        {
            Status = LoginStatus.Success,
            User = user,
            IATABranch = iataBranch,
        };
    }

    public async Task<OtpSendStatus> SendOtp(string userName, string recipientName)
    {
        if (string.IsNullOrWhiteSpace(userName))
        {
            return OtpSendStatus.Failed;
        }

        var blocked = await _userRepository.GetAllBlockedUsers();
        if (blocked.Any(x => string.Equals(x.UserId, userName, StringComparison.OrdinalIgnoreCase)))
        {
            return OtpSendStatus.Blocked;
        }

        // The OTP is persisted so VerifyOtp can compare against it.
        // 4-digit numeric code.
        var otp = GenerateNumericOtp(4);
        var generatedAt = DateTime.Now;
        var expiry = generatedAt.AddMinutes(_settings.OtpValidityMinutes);
        await _userRepository.SaveUserOtpDetails(userName, otp, generatedAt, expiry);

        _logger.LogInformation(
            "OTP for {UserName} issued (expires {Expiry})",
            userName, expiry);

        return OtpSendStatus.Success;
    }

    public async Task<OtpVerifyResult> VerifyOtp(string userName, string otp, DateTime sessionOtpExpiry)
    {
        if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(otp))
        {
            return OtpVerifyResult.Of(OtpVerifyStatus.Failed);
        }

        var record = await _userRepository.CheckUserOtpExist(userName, otp);
        if (record is not null)
        {
            if (record.NumberOfAttempt > _settings.MaxOtpAttempts)
            {
                return OtpVerifyResult.Of(OtpVerifyStatus.UserLocked);
            }

            if (record.TimeOtpExpiry > DateTime.Now)
            {
                return OtpVerifyResult.Of(OtpVerifyStatus.Success);
            }

            return OtpVerifyResult.Of(OtpVerifyStatus.Expired);
        }

        var attempts = await _userRepository.UpdateUserAttempt(userName);
        return attempts > _settings.MaxOtpAttempts
            ? OtpVerifyResult.Of(OtpVerifyStatus.UserLocked)
            : OtpVerifyResult.Of(OtpVerifyStatus.Failed);
    }

    public async Task<string> ChangePassword(
        string userName,
        string newPassword,
        string? token = null,
        string? expire = null)
    {
        if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(newPassword))
        {
            return ResetPasswordMessages.InvalidData;
        }

        // Two branches on whether token+expire are supplied:
        //   1. token+expire → "set new password with pre-issued token" flow: verify token
        //      matches the stored value via UserRepository.CheckUserLogin, verify the
        //      expiry hasn't elapsed, then persist.
        //   2. no token     → "known-password → new-password" flow. No prior-password
        //      verification here.
        Admin.DTO.UserDTO? credential;
        if (!string.IsNullOrEmpty(token) && !string.IsNullOrEmpty(expire))
        {
            credential = await _userRepository.CheckUserLogin(userName!, token!, true, _settings.IsNewAdmin);
            if (credential is null || credential.Password != token)
            {
                return ResetPasswordMessages.ExpiredLink;
            }

            if (DateTime.TryParse(expire, out var expireAt) && expireAt.AddMinutes(60) < DateTime.Now)
            {
                return ResetPasswordMessages.ExpiredLink;
            }
        }
        else
        {
            credential = new Admin.DTO.UserDTO { UserName = userName! };
        }

        credential!.Password = PasswordHasher.Hash(newPassword.Trim());
        credential.IsEncrypt = true;

        var updateResult = await _userRepository.UpdateUserPassword(credential, 1);
        return updateResult > 0 ? ResetPasswordMessages.Success : ResetPasswordMessages.InvalidData;
    }

    public async Task<string> ProcessForgotPassword(string email)
    {
        if (string.IsNullOrWhiteSpace(email))
        {
            return ResetPasswordMessages.EmailNotExists;
        }

        var exists = await _userRepository.CheckUserExists(email, null, 101);
        if (exists == 0)
        {
            return ResetPasswordMessages.EmailNotExists;
        }

        var link = await _userRepository.SelectPassDetailsForForgotPasswordAdmin(email.Trim());
        return string.IsNullOrEmpty(link) ? ResetPasswordMessages.EmailNotExists : "Success";
    }

    private static string GenerateNumericOtp(int length)
    {
        // Digits 0..9 per position, so leading zeros are possible.
        const string digits = "0123456789";
        var chars = new char[length];
        for (var i = 0; i < length; i++) chars[i] = digits[RandomNumberGenerator.GetInt32(digits.Length)];
        return new string(chars);
    }

    private static class ResetPasswordMessages
    {
        public const string InvalidData = "Password updation failed";
        public const string ExpiredLink = "Link expired";
        public const string EmailNotExists = "EmailId Not Exist";
        public const string Success = "Password Updated Successfully";
    }
}
