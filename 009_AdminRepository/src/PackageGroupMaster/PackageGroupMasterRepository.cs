/*
 * Lists, fetches, saves and removes package group masters through stored procedures. Unlike the
 * other repositories, it catches every exception, logs it as a warning and returns an empty list,
 * null or 0, so callers never see an exception. Listing and fetching by id share one procedure and
 * differ only in the id sent.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using System.Data;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PackageGroupMaster
{
    public class PackageGroupMasterRepository : IPackageGroupMasterRepository
    {
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<PackageGroupMasterRepository> _logger;

        public PackageGroupMasterRepository(IDbConnectionFactory cf, ILogger<PackageGroupMasterRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<PackageGroupMasterDTO>> GetList(bool onlyActive)
        {
            try
            {
                // Creating the connection is inside the try, so a connection failure is also
                // logged and turned into the fallback result.
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                // The fixed id of 0 is what separates this list call from GetById, which sends a
                // real id to the same procedure.
                p.Add("@IPackageGroupMasterId", 0L, DbType.Int64);
                p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
                var res = await conn.QueryAsync<PackageGroupMasterDTO>(
                    "GetInventoryPackageGroupTypeMaster",
                    p, commandType: CommandType.StoredProcedure);
                return res.ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetInventoryPackageGroupTypeMaster list failed");
                return new List<PackageGroupMasterDTO>();
            }
        }

        public async Task<PackageGroupMasterDTO?> GetById(long id)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@IPackageGroupMasterId", id, DbType.Int64);
                // isOnlyActive is always false here, so this lookup never asks the procedure to
                // filter on activity.
                p.Add("@isOnlyActive", false, DbType.Boolean);
                var res = await conn.QueryAsync<PackageGroupMasterDTO>(
                    "GetInventoryPackageGroupTypeMaster",
                    p, commandType: CommandType.StoredProcedure);
                // If several rows come back only the first is kept; no rows gives null, the same
                // value a failure returns.
                return res.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetInventoryPackageGroupTypeMaster by id failed for {Id}", id);
                return null;
            }
        }

        public async Task<int> Save(SavePackageGroupMasterRequest req)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@IPackageGroupMasterId", req.IPackageGroupMasterId, DbType.Int64);
                // Null names are sent as empty strings, so the procedure never gets a database
                // null for either name.
                p.Add("@PackageGroupName", req.PackageGroupName ?? string.Empty, DbType.String);
                p.Add("@PackageGroupNameAr", req.PackageGroupNameAr ?? string.Empty, DbType.String);
                p.Add("@IsActive", req.IsActive, DbType.Boolean);
                // The raw affected-row count is returned, not a bool as in the other repositories,
                // so callers judge success themselves.
                return await conn.ExecuteAsync("SaveInventoryPackageGroupMaster", p,
                           commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveInventoryPackageGroupMaster failed for Id={Id}", req.IPackageGroupMasterId);
                // 0 on failure looks the same as a save that changed no rows, so only the log
                // shows the error.
                return 0;
            }
        }

        public async Task<int> Delete(long id, bool onlyDisable)
        {
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@IPackageGroupMasterId", id, DbType.Int64);
                p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
                // The raw count comes back, so 0 means either no matching id or a logged failure.
                return await conn.ExecuteAsync("DeleteInventoryPackageGroupMaster", p,
                           commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeleteInventoryPackageGroupMaster failed for Id={Id}", id);
                return 0;
            }
        }
    }
}
