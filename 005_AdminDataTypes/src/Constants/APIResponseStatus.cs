/*
 * Status strings for an API response outcome; note that Success holds the text "Ticketing
 * Success", not "Success".
 */
namespace Admin.DataTypes.Constants;

public struct APIResponseStatus
{
    public const string PaymentFailed = "Payment Failed";
    public const string Failed = "Failed";
    public const string Success = "Ticketing Success";
    public const string TimeOut = "Time Out";
}
