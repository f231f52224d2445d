/*
 * Reads and writes per-branch tracking-script records through stored procedures, opening a fresh
 * connection from the injected factory for each call and disposing it before returning. Query
 * results come back as Dapper's dynamic rows and are mapped field by field with the RowAccess
 * getters, so absent or oddly cased columns become defaults rather than errors. Every public
 * method catches any exception, logs it as a warning and returns an empty list, 0 or false, which
 * callers cannot tell apart from a genuinely empty or unchanged result. GetById is built on
 * GetList, so both share one procedure and one mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Linq;
using Admin.DataTypes.Constants;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.TrackingSettings
{
    public class TrackingSettingsRepository : ITrackingSettingsRepository
    {
        private IDbConnectionFactory _cf;
        private ILogger<TrackingSettingsRepository> _logger;

        public TrackingSettingsRepository(IDbConnectionFactory cf, ILogger<TrackingSettingsRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        /// <summary>
        /// Lists the tracking-type options. The id and the active-only flag go straight to
        /// GetTrackingTypes, and each row is mapped inline rather than through Map, since only
        /// three columns are read.
        /// </summary>
        public async Task<List<TrackingTypeOptionDTO>> GetTrackingTypes(long trackTypeId, bool onlyActive)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    parms.Add("@TrackingTypeId", trackTypeId, DbType.Int64);
                    parms.Add("@isOnlyActive", onlyActive, DbType.Boolean);
                    var rows = await conn.QueryAsync("GetTrackingTypes", parms, commandType: CommandType.StoredProcedure);
                    // The cast holds because Dapper's non-generic QueryAsync yields rows that
                    // implement IDictionary<string, object>. ToList runs inside the using block,
                    // so the rows are materialised before the connection is disposed.
                    return rows.Cast<IDictionary<string, object>>().Select(d => new TrackingTypeOptionDTO
                    {
                        TrackTypeId = d.GetLong("TrackingTypeId"),
                        TrackTypeName = d.GetString("TrackingTypeName"),
                        IsActive = d.GetBool("IsActive")
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetTrackingTypes failed");
                return new List<TrackingTypeOptionDTO>();
            }
        }

        public async Task<List<TrackingSettingsItemDTO>> GetList(long trackId, long trackTypeId, long branchId, bool onlyActive)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    // For a stored procedure Dapper binds parameters by name, so the order they
                    // are added in here need not match the procedure's signature.
                    var parms = new DynamicParameters();
                    parms.Add("@TrackingId", trackId, DbType.Int64);
                    parms.Add("@isOnlyActive", onlyActive, DbType.Boolean);
                    parms.Add("@TrackingTypeId", trackTypeId, DbType.Int64);
                    parms.Add("@BranchId", branchId, DbType.Int64);
                    var rows = await conn.QueryAsync("GetTrackingDetails", parms, commandType: CommandType.StoredProcedure);
                    // Map is applied to each row; no rows gives an empty list, the same as the
                    // failure path.
                    return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetTrackingDetails failed");
                return new List<TrackingSettingsItemDTO>();
            }
        }

        public async Task<TrackingSettingsItemDTO> GetById(long trackId)
        {
            // Passes 0 for type and branch and false for active-only, so disabled records are
            // returned too. The first row wins, and null means either no match or a failure that
            // GetList has already logged.
            var list = await GetList(trackId, 0,0, false);
            return list.FirstOrDefault();
        }

        public async Task<long> Save(TrackingSettingsSaveRequest req)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    parms.Add("@TrackingId", req.TrackId, DbType.Int64);
                    parms.Add("@TrackingTypeId", req.TrackTypeId, DbType.Int64);
                    parms.Add("@BranchId", req.BranchId, DbType.Int64);
                    // A null script is sent as an empty string, so the procedure never receives
                    // NULL for ScriptText.
                    parms.Add("@ScriptText", req.ScriptText ?? string.Empty, DbType.String);
                    parms.Add("@IsActive", req.IsActive, DbType.Boolean);
                    // The result is the affected-row count reported by the procedure, widened to
                    // long, not a generated id; the catch below also returns 0.
                    return await conn.ExecuteAsync("InsertTrackingDetails", parms, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "InsertTrackingDetails failed");
                return 0;
            }
        }

        public async Task<bool> Delete(long trackId, bool onlyDisable)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    parms.Add("@TrackingId", trackId, DbType.Int64);
                    parms.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
                    // onlyDisable is forwarded for the procedure to act on. The result is true
                    // only when at least one row was reported affected.
                    return await conn.ExecuteAsync("DeleteTrackingDetails", parms, commandType: CommandType.StoredProcedure) > 0;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeleteTrackingDetails failed for Id={Id}", trackId);
                return false;
            }
        }

        /// <summary>
        /// Shared row mapper for GetList; a column missing from the result leaves the matching
        /// property at 0, null or false.
        /// </summary>
        private static TrackingSettingsItemDTO Map(IDictionary<string, object> d)
        {
            return new TrackingSettingsItemDTO
            {
                TrackId = d.GetLong("TrackingId"),
                TrackTypeId = d.GetLong("TrackingTypeId"),
                TrackTypeName = d.GetString("TrackingTypeName"),
                BranchId = d.GetLong("BranchId"),
                BranchName = d.GetString("BranchName"),
                ScriptText = d.GetString("ScriptText"),
                IsActive = d.GetBool("IsActive"),
                IsDelete = d.GetBool("IsDelete")
            };
        }
    }
}
