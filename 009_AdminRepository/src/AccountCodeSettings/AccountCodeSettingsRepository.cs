/*
 * Runs the account code settings stored procedures: each method opens its own connection from the
 * factory, binds typed parameters, runs one procedure and disposes the connection when it returns.
 * Reads map result columns onto AccountCodeSettingsRow by name through Dapper, and writes return
 * either the saved id or the procedure's reported row count. The only shared state is the factory,
 * so calls need no particular order. No method catches exceptions, so database errors reach the
 * caller.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.AccountCodeSettings
{
    public class AccountCodeSettingsRepository : IAccountCodeSettingsRepository
    {
        /// <summary>
        /// Held for the object's lifetime; no connection is kept open between calls.
        /// </summary>
        private readonly IDbConnectionFactory _cf;

        public AccountCodeSettingsRepository(IDbConnectionFactory cf)
        {
            _cf = cf;
        }

        // GetAllAccountCodeSettingsList: returns every row, no agency filter.
        public async Task<List<AccountCodeSettingsRow>> GetAll()
        {
            // The using declaration disposes the connection after the awaited query has finished
            // and the method returns.
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync<AccountCodeSettingsRow>(
                "GetAllAccountCodeSettingsList",
                commandType: System.Data.CommandType.StoredProcedure);
            // A result with no rows yields an empty list, not null.
            return rows.ToList();
        }

        // GetAccountCodeSettingsByID (@ACID). Returns null when not found.
        public async Task<AccountCodeSettingsRow?> GetById(long id)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ACID", id, DbType.Int64);

            // Only the first row is mapped if the procedure returns several.
            return await conn.QueryFirstOrDefaultAsync<AccountCodeSettingsRow>(
                "GetAccountCodeSettingsByID", p, commandType: System.Data.CommandType.StoredProcedure);
        }

        // SaveAccountCodeSettings: the SP resolves insert-vs-update from ACID.
        public async Task<long> Save(SaveAccountCodeSettingsRequest req, string userName)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ACID", req.AccountcodesettingsID, DbType.Int64);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@AgencyId", req.AgencyId, DbType.Int64);
            // A null user name is sent as an empty string, not as a database NULL.
            p.Add("@UserName", userName ?? string.Empty, DbType.String);
            p.Add("@ServiceCharge", req.ServiceCharge, DbType.Decimal);
            p.Add("@IsPercentage", req.IsPercentage, DbType.Boolean);
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            // The timestamp is taken from the server's local clock, not from the request and not
            // in UTC.
            p.Add("@ModifiedDate", DateTime.Now, DbType.DateTime);
            p.Add("@AccountCode", req.AccountCode ?? string.Empty, DbType.String);

            // Reads the first column of the first row as object so any numeric id type can be
            // converted below.
            var result = await conn.ExecuteScalarAsync<object?>(
                "SaveAccountCodeSettings", p, commandType: System.Data.CommandType.StoredProcedure);

            // No result gives 0; a scalar of 42 (int or decimal) becomes 42L, and a value
            // Convert.ToInt64 cannot parse throws.
            return result == null ? 0L : Convert.ToInt64(result);
        }

        // DisableAccountCodeSetting(@ACID, @IsActive, @ModifiedDate).
        public async Task<int> ToggleActive(long id, bool nextValue)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ACID", id, DbType.Int64);
            p.Add("@IsActive", nextValue, DbType.Boolean);
            p.Add("@ModifiedDate", DateTime.Now, DbType.DateTime);

            return await conn.ExecuteAsync(
                "DisableAccountCodeSetting", p, commandType: System.Data.CommandType.StoredProcedure);
        }

        // DeleteAccountCodesettings(@ACID).
        public async Task<int> Delete(long id)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ACID", id, DbType.Int64);

            return await conn.ExecuteAsync(
                "DeleteAccountCodesettings", p, commandType: System.Data.CommandType.StoredProcedure);
        }
    }
}
