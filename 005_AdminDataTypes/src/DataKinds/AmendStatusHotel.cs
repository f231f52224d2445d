/*
 * Hotel amendment outcomes: success, failure or cancellation, numbered 1 to 3.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum AmendStatusHotel
    {
        AmendSuccess = 1,
        AmendFailed = 2,
        AmendCancelled = 3
    }
}
