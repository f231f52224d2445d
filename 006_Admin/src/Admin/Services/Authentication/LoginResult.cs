namespace Admin.Services.Authentication;

public class LoginRequest
{
    public string UserName { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string? GoogleOtp { get; set; }
    public string? IpAddress { get; set; }
    public string? UserAgent { get; set; }
}

public class LoginResult
{
    public LoginStatus Status { get; set; }
    public Admin.DTO.UserDTO? User { get; set; }
    public Admin.DTO.IATABranchDTO? IATABranch { get; set; }

    public static LoginResult Of(LoginStatus status) => new() { Status = status };

    // Wire strings expected by existing clients. The mixed casing is intentional.
    public string ToWireString() => Status switch
    {
        LoginStatus.Invalid => "invalid",
        LoginStatus.IncorrectPassword => "IncorrectPassword",
        LoginStatus.UserDeactivated => "userdeactivated",
        LoginStatus.InvalidGoogleOtp => "invalid_G_OTP",
        LoginStatus.LoginWithOtp => "loginwithotp",
        LoginStatus.Success => "success",
        _ => "invalid",
    };
}

public class OtpVerifyResult
{
    public OtpVerifyStatus Status { get; set; }

    public static OtpVerifyResult Of(OtpVerifyStatus status) => new() { Status = status };

    // OTP verification wire strings — all lowercase.
    public string ToWireString() => Status switch
    {
        OtpVerifyStatus.Success => "success",
        OtpVerifyStatus.Failed => "failed",
        OtpVerifyStatus.Expired => "expired",
        OtpVerifyStatus.UserLocked => "userlocked",
        _ => "failed",
    };
}
