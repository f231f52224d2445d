/*
 * Manages search-history retention limits, an expiry time and a record-count cap, through the
 * SearchHistoryConfig stored procedures. Each call opens its own connection from the factory and
 * disposes it before returning. Unlike the tracking repository, reads map columns straight onto
 * SearchHistoryConfigDTO with Dapper's typed query instead of the RowAccess getters, so a column
 * that cannot be converted to its property type fails the whole call. Every method logs any
 * exception as a warning and returns an empty list or 0.
 */
using Admin.DataTypes.Constants;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Repository.SearchHistoryConfig
{
    public class SearchHistoryConfigRepository : ISearchHistoryConfigRepository
    {
        private IDbConnectionFactory _cf;
        private ILogger<SearchHistoryConfigRepository> _logger;

        public SearchHistoryConfigRepository(IDbConnectionFactory cf, ILogger<SearchHistoryConfigRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<SearchHistoryConfigDTO>> List()
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    // List always sends 0 as the id, so this method has no way to ask for a single
                    // configuration.
                    parms.Add("@SearchConfigId", 0, DbType.Int32);
                    var rows = await conn.QueryAsync<SearchHistoryConfigDTO>("SearchHistoryConfig_Get", parms, commandType: CommandType.StoredProcedure);
                    // Materialised inside the using block so the rows are read before the
                    // connection is disposed.
                    return rows.ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SearchHistoryConfig_Get failed");
                return new List<SearchHistoryConfigDTO>();
            }
        }

        public async Task<int> Save(SearchHistoryConfigSaveRequest req)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    // Save always sends 0 as the id, whatever req.SearchConfigId holds; Update is
                    // the path that passes the caller's id.
                    parms.Add("@SearchConfigId", 0, DbType.Int32);
                    parms.Add("@ExpiryTimeLimit", req.ExpiryTimeLimit, DbType.Int32);
                    parms.Add("@NoOfRecordLimit", req.NoOfRecordLimit, DbType.Int32);
                    // Returns the affected-row count reported by the procedure, or 0 from the
                    // catch, so 0 alone does not tell a failure from a no-op.
                    return await conn.ExecuteAsync("SearchHistoryConfig_Save", parms, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SearchHistoryConfig_Save failed");
                return 0;
            }
        }

        public async Task<int> Update(SearchHistoryConfigSaveRequest req)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    parms.Add("@SearchConfigId", req.SearchConfigId, DbType.Int32);
                    parms.Add("@ExpiryTimeLimit", req.ExpiryTimeLimit, DbType.Int32);
                    parms.Add("@NoOfRecordLimit", req.NoOfRecordLimit, DbType.Int32);
                    return await conn.ExecuteAsync("SearchHistoryConfig_Update", parms, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                // The failing id is logged as a structured property alongside the exception.
                _logger.LogWarning(ex, "SearchHistoryConfig_Update failed for Id={Id}", req.SearchConfigId);
                return 0;
            }
        }

        public async Task<int> Delete(int id)
        {
            try
            {
                using (var conn = _cf.Create())
                {
                    var parms = new DynamicParameters();
                    parms.Add("@SearchConfigId", id, DbType.Int32);
                    // Returns the affected-row count; an id that matches nothing and a failure
                    // both give 0.
                    return await conn.ExecuteAsync("SearchHistoryConfig_Delete", parms, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SearchHistoryConfig_Delete failed for Id={Id}", id);
                return 0;
            }
        }
    }
}
