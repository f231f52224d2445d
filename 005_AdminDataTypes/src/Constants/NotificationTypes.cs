/*
 * Notification type names; the single value matches its field name, FixedPackage.
 */
namespace Admin.DataTypes.Constants;

public struct NotificationTypes
{
    public const string FixedPackage = $"FixedPackage";
}
