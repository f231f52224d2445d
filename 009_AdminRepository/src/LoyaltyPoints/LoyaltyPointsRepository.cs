/*
 * Reads and writes loyalty point rules by calling stored procedures through Dapper, with each
 * method creating its own connection from the injected factory and disposing it when it returns.
 * Lists and single reads come back as dynamic rows, and MapRow copies them column by column onto
 * LoyaltyPointsRow. Save fills in defaults for expiry and loyalty type before sending.
 * DeleteOrDisable passes a flag to one procedure and returns its affected-row count.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.LoyaltyPoints
{
    /// <summary>
    /// LoyaltyPoints database access over stored procedures with async Dapper.
    /// </summary>
    public class LoyaltyPointsRepository : ILoyaltyPointsRepository
    {
        /// <summary>
        /// The only field, set once in the constructor and shared by every call, each of which
        /// creates its own connection from it.
        /// </summary>
        private readonly IDbConnectionFactory _connections;

        public LoyaltyPointsRepository(IDbConnectionFactory connections)
        {
            _connections = connections;
        }

        public async Task<List<LoyaltyPointsRow>> GetList(
            int iataBranchId, int agencyId, int transactionTypeId,
            bool showCurrent, bool showPrevious, int loyaltyType)
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            // The binding follows these strings, not the C# argument names, so they must match the
            // procedure exactly; note that @propertyTypeId receives transactionTypeId.
            parameters.Add("@IataBranchId", iataBranchId, DbType.Int32);
            parameters.Add("@agencyId", agencyId, DbType.Int32);
            parameters.Add("@propertyTypeId", transactionTypeId, DbType.Int32);
            // showCurrent and showPrevious are sent as two independent flags, and nothing here
            // stops both being true.
            parameters.Add("@isOnlyNewRecord", showCurrent, DbType.Boolean);
            parameters.Add("@isOnlyPreviousRecord", showPrevious, DbType.Boolean);
            parameters.Add("@loyaltyType", loyaltyType, DbType.Int32);

            var rows = await conn.QueryAsync<dynamic>(
                "GetLoyaltyPoints", parameters, commandType: CommandType.StoredProcedure);

            // Dapper's dynamic rows implement IDictionary<string, object>, which is what allows
            // the cast and the by-name reads in MapRow; an empty result set gives an empty list.
            return rows.ToList().Select(r => MapRow((IDictionary<string, object?>)r)).ToList();
        }

        public async Task<LoyaltyPointsRow?> GetById(long loyaltyId)
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            parameters.Add("@loyaltyId", loyaltyId, DbType.Int64);

            var row = await conn.QueryFirstOrDefaultAsync<dynamic>(
                "GetLoyaltyPointsbyId", parameters, commandType: CommandType.StoredProcedure);

            // Null when the procedure returns no row, so callers must check before use.
            return row is null ? null : MapRow((IDictionary<string, object?>)row);
        }

        public async Task<long> Save(SaveLoyaltyPointsRequest req)
        {
            using var conn = _connections.Create();

            // An explicit expiry date wins, otherwise today + validity days.
            DateTime expiryDate = req.ExpiryDate
                ?? DateTime.Now.AddDays(req.ValidDays > 0 ? req.ValidDays : 0);

            var parameters = new DynamicParameters();
            parameters.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            parameters.Add("@AgencyId", req.AgencyId, DbType.Int32);
            parameters.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
            parameters.Add("@IsActive", req.IsActive, DbType.Boolean);
            parameters.Add("@LoyaltyPrice", req.LoyaltyPrice, DbType.Decimal);
            parameters.Add("@LoyaltyPoint", req.LoyaltyPoints, DbType.Decimal);
            parameters.Add("@LoyaltyValue", req.LoyaltyValue, DbType.Decimal);
            // Both this timestamp and the computed expiry come from the local clock, read at two
            // separate moments.
            parameters.Add("@paramGetDate", DateTime.Now, DbType.DateTime);
            parameters.Add("@ExpiryDate", expiryDate, DbType.DateTime);
            // A LoyaltyType of 0 or below is sent as 1, so -2 becomes 1 while 3 stays 3.
            parameters.Add("@LoyaltyType", req.LoyaltyType <= 0 ? 1 : req.LoyaltyType, DbType.Int32);
            // ValidDays is sent unchanged even when negative, although the expiry above treats a
            // negative value as 0; for example, ValidDays 30 with no ExpiryDate sends an expiry 30
            // days from now and 30 here.
            parameters.Add("@ValidDays", req.ValidDays, DbType.Int32);

            // Returns the saved record id, 0 when the procedure returns nothing.
            var result = await conn.ExecuteScalarAsync(
                "InsertLoyalties", parameters, commandType: CommandType.StoredProcedure);

            // ExecuteScalarAsync yields the first column of the first row, and Convert.ToInt64
            // accepts whichever numeric type the procedure returns, such as an int or decimal id.
            return result is null ? 0 : Convert.ToInt64(result);
        }

        public async Task<int> DeleteOrDisable(long id, bool disableOnly)
        {
            using var conn = _connections.Create();

            var parameters = new DynamicParameters();
            // The parameter names keep the procedure's spelling; disableOnly true asks for a
            // disable instead of a delete, and the affected-row count is returned either way.
            parameters.Add("@LoyalityId", id, DbType.Int64);
            parameters.Add("@IsOnlyDisable", disableOnly, DbType.Boolean);

            // Rows affected.
            return await conn.ExecuteAsync(
                "DeleteLoyalityPoint", parameters, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Maps a dynamic row onto the DTO. The loyalty date is read as "loyaltyDate",
        /// falling back to "LoyaltyDate".
        /// </summary>
        private static LoyaltyPointsRow MapRow(IDictionary<string, object?> d)
        {
            // IsActive is true when either the isNewRecord column or the IsActive column reads
            // true; the keys keep the procedures' mixed casing, such as loyaltyId and
            // IATABranchId.
            return new LoyaltyPointsRow
            {
                LoyaltyId = RowAccess.GetLong(d, "loyaltyId"),
                IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
                IATABranchName = RowAccess.GetString(d, "IATABranchName"),
                AgencyId = RowAccess.GetInt(d, "agencyId"),
                AgencyName = RowAccess.GetString(d, "agencyName"),
                TransactionTypeId = RowAccess.GetInt(d, "transactionTypeId"),
                TransactionTypeName = RowAccess.GetString(d, "transactionTypeName"),
                LoyaltyPrice = RowAccess.GetDecimal(d, "loyaltyPrice"),
                LoyaltyPoints = RowAccess.GetDecimal(d, "loyaltyPoints"),
                LoyaltyValue = RowAccess.GetDecimal(d, "loyaltyValue"),
                LoyaltyDate = RowAccess.GetDateTime(d, "loyaltyDate") ?? RowAccess.GetDateTime(d, "LoyaltyDate"),
                ExpiryDate = RowAccess.GetDateTime(d, "expiryDate"),
                LoyaltyType = RowAccess.GetInt(d, "LoyaltyType"),
                ValidDays = RowAccess.GetInt(d, "ValidDays"),
                LoyaltyAppliedType = RowAccess.GetInt(d, "LoyaltyAppliedType"),
                IsActive = RowAccess.GetBool(d, "isNewRecord") || RowAccess.GetBool(d, "IsActive")
            };
        }
    }
}
