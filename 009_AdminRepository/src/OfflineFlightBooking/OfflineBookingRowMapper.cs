/*
 * Converts one row of an offline booking list result, given as a name-to-value dictionary, into a
 * typed OfflineBookingListRow. The mapper is static and stateless and does no database access of
 * its own: callers run the query and pass each row in. Column names are matched exactly as written
 * here, including one key that contains a space.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.OfflineFlightBooking
{
    internal static class OfflineBookingRowMapper
    {
        /// <summary>
        /// The key "Booking No" contains a space, and "APIId" differs in case from the ApiId
        /// property, so renaming either column in the query must be matched here. Date and
        /// TotalAmount are kept as strings, while TransactionDate and Total are typed, so both
        /// forms of each value reach the caller. The money fields Fare, Tax, Charges, Discount and
        /// Total are read as decimals.
        /// </summary>
        internal static OfflineBookingListRow Map(IDictionary<string, object> d) => new()
        {
            TransactionType          = RowAccess.GetString(d, "TransactionType"),
            TransactionId            = RowAccess.GetLong(d, "TransactionId"),
            UserTransactionId        = RowAccess.GetString(d, "UserTransactionId"),
            BookingNo                = RowAccess.GetLong(d, "Booking No"),
            Types                    = RowAccess.GetString(d, "Types"),
            ApiId                    = RowAccess.GetInt(d, "APIId"),
            BookingStatus            = RowAccess.GetInt(d, "BookingStatus"),
            TransactionName          = RowAccess.GetString(d, "TransactionName"),
            TransactionNameStatus    = RowAccess.GetString(d, "TransactionNameStatus"),
            Employee                 = RowAccess.GetString(d, "Employee"),
            Customer                 = RowAccess.GetString(d, "Customer"),
            Date                     = RowAccess.GetString(d, "Date"),
            Fare                     = RowAccess.GetDecimal(d, "Fare"),
            Tax                      = RowAccess.GetDecimal(d, "Tax"),
            Charges                  = RowAccess.GetDecimal(d, "Charges"),
            Discount                 = RowAccess.GetDecimal(d, "Discount"),
            Total                    = RowAccess.GetDecimal(d, "Total"),
            TransactionDate          = RowAccess.GetDateTime(d, "TransactionDate"),
            TransactionTypeDetailId  = RowAccess.GetLong(d, "TransactionTypeDetailId"),
            TransactionTypeId        = RowAccess.GetInt(d, "TransactionTypeId"),
            AgencyId                 = RowAccess.GetInt(d, "AgencyId"),
            TotalAmount              = RowAccess.GetString(d, "TotalAmount"),
            User                     = RowAccess.GetString(d, "User"),
            ConfirmationNumber       = RowAccess.GetString(d, "ConfirmationNumber"),
            AgencyName               = RowAccess.GetString(d, "AgencyName"),
            UserProviderName         = RowAccess.GetString(d, "UserProviderName"),
            UserProviderCode         = RowAccess.GetString(d, "UserProviderCode"),
        };
    }
}
