/*
 * The row getters that the group booking enquiry repository imports with "using static": plain
 * static forms of the Admin.Repository.RowAccess extension methods, which a static import does not
 * bring in by their simple names.
 */
namespace Admin.Repository.InventoryGroupBookingEnquiry;

internal static class RowAccess
{
    public static string GetString(IDictionary<string, object> d, string col) => Admin.Repository.RowAccess.GetString(d, col);
    public static int GetInt(IDictionary<string, object> d, string col) => Admin.Repository.RowAccess.GetInt(d, col);
    public static long GetLong(IDictionary<string, object> d, string col) => Admin.Repository.RowAccess.GetLong(d, col);
    public static bool GetBool(IDictionary<string, object> d, string col) => Admin.Repository.RowAccess.GetBool(d, col);
    public static DateTime? GetDateTime(IDictionary<string, object> d, string col) => Admin.Repository.RowAccess.GetDateTime(d, col);
}
