/*
 * Lists, reads, saves, deletes and enables or disables dashboard notices through stored
 * procedures, with a fresh connection per call. GetAll and GetById share one read procedure and
 * differ only in the id they pass. Delete and Toggle share one delete procedure through DeleteCore
 * and differ only in the isOnlyDisable flag. Every method logs and swallows exceptions, returning
 * an empty list, null, false or 0. Map turns each dynamic row into a DTO, including the branch,
 * agency type and agency display names.
 */
using System.Data;
using Admin.DataTypes;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.B2BDashboardNotification
{
    public class B2BDashboardNotificationRepository : IB2BDashboardNotificationRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<B2BDashboardNotificationRepository> _logger;

        public B2BDashboardNotificationRepository(IDbConnectionFactory cf, ILogger<B2BDashboardNotificationRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<B2BDashboardNotificationDTO>> GetAll(bool onlyActive)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                // Id 0 is what makes this a list call rather than a single-row read. This
                // repository always sends fromApi as false.
                p.Add("@DashBoardNotificationId", 0L, DbType.Int64);
                // The repository does no filtering itself; the active-only choice goes to the
                // procedure through this flag.
                p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
                p.Add("@fromApi", false, DbType.Boolean);
                var rows = await c.QueryAsync("GetDashBoardNotificaton", p, commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetDashBoardNotificaton (list) failed");
                return new List<B2BDashboardNotificationDTO>();
            }
        }

        public async Task<B2BDashboardNotificationDTO?> GetById(long id)
        {
            if (id <= 0) return null;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@DashBoardNotificationId", id, DbType.Int64);
                // Passing false lets a disabled notice still be loaded by id.
                p.Add("@isOnlyActive", false, DbType.Boolean);
                p.Add("@fromApi", false, DbType.Boolean);
                var rows = (await c.QueryAsync("GetDashBoardNotificaton", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object>>().ToList();
                // If several rows come back, only the first is mapped.
                return rows.Count > 0 ? Map(rows[0]) : null;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetDashBoardNotificaton (by id) failed for Id={Id}", id);
                return null;
            }
        }

        public async Task<bool> Save(B2BDashboardNotificationSaveRequest req)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                // Unlike the CMS save, no separate insert/edit flag is sent; the id is passed
                // exactly as given.
                p.Add("@DashBoardNotificationId", req.DashBoardNotificationId, DbType.Int64);
                p.Add("@BranchId", req.BranchId, DbType.Int32);
                p.Add("@AgencyType", req.AgencyType, DbType.Int32);
                p.Add("@AgencyId", req.AgencyId, DbType.Int32);
                // The request's DashBoardNtfnTypeId is sent as NotificationTypeId, and Map reads
                // it back from the column of that name.
                p.Add("@NotificationTypeId", req.DashBoardNtfnTypeId, DbType.Int32);
                p.Add("@Name", req.Name ?? string.Empty, DbType.String);
                p.Add("@NameAr", req.NameAr ?? string.Empty, DbType.String);
                p.Add("@Description", req.Description ?? string.Empty, DbType.String);
                p.Add("@DescriptionAr", req.DescriptionAr ?? string.Empty, DbType.String);
                p.Add("@Priority", req.Priority, DbType.Int32);
                // Missing dates default to a one-year window. Example: a request with neither
                // date, saved at time T in UTC, runs from T to T plus one year.
                p.Add("@FromDate", req.NotificationFromDate ?? DateTime.UtcNow, DbType.DateTime);
                p.Add("@ToDate", req.NotificationToDate ?? DateTime.UtcNow.AddYears(1), DbType.DateTime);

                var n = await c.ExecuteAsync("SaveDashBoardNotificaton", p, commandType: CommandType.StoredProcedure);
                // Any non-negative count, zero included, is reported as success. Only an exception
                // returns false.
                return n >= 0;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveDashBoardNotificaton failed for Id={Id}", req.DashBoardNotificationId);
                return false;
            }
        }

        // Hard delete (isOnlyDisable=0).
        public async Task<int> Delete(long id) => await DeleteCore(id, isOnlyDisable: false);

        // Soft toggle (isOnlyDisable=1).
        public async Task<int> Toggle(long id) => await DeleteCore(id, isOnlyDisable: true);

        /// <summary>
        /// This is the shared path for Delete and Toggle. A zero or negative id returns 0 without a
        /// call. Otherwise the result is the affected-row count, or 0 after a logged exception.
        /// </summary>
        private async Task<int> DeleteCore(long id, bool isOnlyDisable)
        {
            if (id <= 0) return 0;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@DashBoardNotificationId", id, DbType.Int64);
                p.Add("@isOnlyDisable", isOnlyDisable, DbType.Boolean);
                return await c.ExecuteAsync("DeleteDashBoardNotificaton", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeleteDashBoardNotificaton (isOnlyDisable={Toggle}) failed for Id={Id}", isOnlyDisable, id);
                return 0;
            }
        }

        /// <summary>
        /// Beyond the fields Save writes, this also reads BranchName, AgencyTypeName, AgencyName
        /// and IsActive, so the read procedure must return those columns.
        /// </summary>
        private static B2BDashboardNotificationDTO Map(IDictionary<string, object?> d) => new()
        {
            DashBoardNotificationId = RowAccess.GetLong(d, "DashBoardNotificationId"),
            BranchId = RowAccess.GetInt(d, "BranchId"),
            AgencyId = RowAccess.GetInt(d, "AgencyId"),
            AgencyType = RowAccess.GetInt(d, "AgencyType"),
            Name = RowAccess.GetString(d, "Name"),
            NameAr = RowAccess.GetString(d, "NameAr"),
            Priority = RowAccess.GetInt(d, "Priority"),
            DashBoardNtfnTypeId = RowAccess.GetInt(d, "NotificationTypeId"),
            Description = RowAccess.GetString(d, "Description"),
            DescriptionAr = RowAccess.GetString(d, "DescriptionAr"),
            NotificationFromDate = RowAccess.GetDateTime(d, "FromDate"),
            NotificationToDate = RowAccess.GetDateTime(d, "ToDate"),
            BranchName = RowAccess.GetString(d, "BranchName"),
            AgencyTypeName = RowAccess.GetString(d, "AgencyTypeName"),
            AgencyName = RowAccess.GetString(d, "AgencyName"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };
    }
}
