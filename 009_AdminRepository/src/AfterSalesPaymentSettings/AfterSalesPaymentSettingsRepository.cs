/*
 * Reads and writes after-sales payment charge settings through four stored procedures. Each call
 * opens a fresh connection from the injected factory and disposes it when the call ends. List and
 * GetById cast each result row to a column-name dictionary and build their DTOs through the shared
 * Map method. Every method catches all exceptions, logs a warning and returns an empty list, null
 * or 0, so callers see a failure the same way as an empty result.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Data.Common;

namespace Admin.Repository.AfterSalesPaymentSettings
{
    public class AfterSalesPaymentSettingsRepository : IAfterSalesPaymentSettingsRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<AfterSalesPaymentSettingsRepository> _logger;

        public AfterSalesPaymentSettingsRepository(IDbConnectionFactory cf, ILogger<AfterSalesPaymentSettingsRepository> logger)
        {
            _cf = cf; _logger = logger;
        }

        /// <summary>
        /// Sends the agency and API filters to GetAfterSalesPaymentSettings. Each dynamic Dapper
        /// row is cast to a dictionary so Map can look columns up by name.
        /// </summary>
        public async Task<List<AfterSalesPaymentSettingsDTO>> List(int apiId, int agencyId)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters(); p.Add("@AgencyId", agencyId); p.Add("@APIId", apiId);
                var rows = (await c.QueryAsync("GetAfterSalesPaymentSettings", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object>>().ToList();
                return rows.Select(Map).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "GetAfterSalesPaymentSettings failed"); return new(); }
        }

        /// <summary>
        /// Ids of zero or below return null without querying. The lookup runs
        /// EditAfterSalesPaymentSettings, and only the first returned row is mapped.
        /// </summary>
        public async Task<AfterSalesPaymentSettingsDTO?> GetById(long id)
        {
            if (id <= 0) return null;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters(); p.Add("@AfterSalePId", id);
                var rows = (await c.QueryAsync("EditAfterSalesPaymentSettings", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object>>().ToList();
                return rows.Count > 0 ? Map(rows[0]) : null;
            }
            catch (Exception ex) { _logger.LogWarning(ex, "EditAfterSalesPaymentSettings failed for {Id}", id); return null; }
        }

        /// <summary>
        /// Returns the affected-row count from SaveAfterSalesPaymentSettings. AfterSalePId is
        /// passed through as given; this method does not choose between insert and update. A result
        /// of 0 means either nothing changed or an exception was logged.
        /// </summary>
        public async Task<int> Save(AfterSalesPaymentSettingsSaveRequest req)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@AfterSalePId", req.AfterSalePId);
                p.Add("@IATABranchId", req.IATABranchId);
                p.Add("@AgencyId", req.AgencyId);
                p.Add("@IsActive", req.IsActive);
                p.Add("@APIId", req.APIId);
                p.Add("@SalesType", req.SalesType);
                p.Add("@CompanyCharge", req.CompanyCharge);
                p.Add("@SupplierCharge", req.SupplierCharge);
                // Only exactly 1 becomes true. For example, 0 or 2 are both sent as false.
                p.Add("@SIsPercentage", req.SIsPercentage == 1);
                p.Add("@CIsPercentage", req.CIsPercentage == 1);
                return await c.ExecuteAsync("SaveAfterSalesPaymentSettings", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SaveAfterSalesPaymentSettings failed"); return 0; }
        }

        /// <summary>
        /// Ids of zero or below return 0 at once. Otherwise it returns the row count from
        /// DeleteAfterSalesPaymentSettings, or 0 after a logged failure.
        /// </summary>
        public async Task<int> Delete(long id)
        {
            if (id <= 0) return 0;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters(); p.Add("@AfterSalePId", id);
                return await c.ExecuteAsync("DeleteAfterSalesPaymentSettings", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "DeleteAfterSalesPaymentSettings failed for {Id}", id); return 0; }
        }

        /// <summary>
        /// Builds one DTO from a row dictionary. The two percentage flags are read with a fallback
        /// of true, and IsActive with a fallback of false.
        /// </summary>
        static AfterSalesPaymentSettingsDTO Map(IDictionary<string, object?> d) => new()
        {
            AfterSalePId = RowAccess.GetLong(d, "AfterSalePId"),
            IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
            AgencyId = RowAccess.GetInt(d, "AgencyId"),
            APIId = RowAccess.GetInt(d, "APIId"),
            IsActive = RowAccess.GetBoolOr(d, "IsActive", false),
            CompanyCharge = RowAccess.GetDouble(d, "CompanyCharge"),
            SupplierCharge = RowAccess.GetDouble(d, "SupplierCharge"),
            SIsPercentage = RowAccess.GetBoolOr(d, "SIsPercentage", true),
            CIsPercentage = RowAccess.GetBoolOr(d, "CIsPercentage", true),
            SalesType = RowAccess.GetInt(d, "SalesType"),
            APIName = RowAccess.GetString(d, "APIName"),
            BranchName = RowAccess.GetString(d, "BranchName"),
            AgencyName = RowAccess.GetString(d, "AgencyName"),
        };
    }
}
