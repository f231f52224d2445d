/*
 * Lists, fetches, saves and deletes insurance plan codes per country through stored procedures,
 * and each method opens its own connection from the factory. List and GetById share Map. Save
 * writes one procedure call per insurance code in the request over a single connection, and Delete
 * passes the acting user along with the id. Failures are logged as warnings and turned into an
 * empty list or zero.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.InsurancePlanConfig;

public class InsurancePlanConfigRepository : IInsurancePlanConfigRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<InsurancePlanConfigRepository> _logger;

    public InsurancePlanConfigRepository(IDbConnectionFactory cf, ILogger<InsurancePlanConfigRepository> logger)
    {
        _cf = cf; _logger = logger;
    }

    public async Task<List<InsurancePlanConfigItemDTO>> List()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("GetAllInsurancePlanConfig", commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetAllInsurancePlanConfig failed");
            return new List<InsurancePlanConfigItemDTO>();
        }
    }

    /// <summary>
    /// Returns every row the procedure yields for the id, which can be zero, one or more, rather
    /// than a single item.
    /// </summary>
    public async Task<List<InsurancePlanConfigItemDTO>> GetById(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", id, DbType.Int64);
            var rows = await conn.QueryAsync("GetInsurancePlanConfig", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetInsurancePlanConfig failed for Id={Id}", id);
            return new List<InsurancePlanConfigItemDTO>();
        }
    }

    public async Task<int> Save(InsurancePlanConfigSaveRequest req, string createdBy)
    {
        try
        {
            using var conn = _cf.Create();
            // A null or empty code array still produces one call with an empty code, so a request
            // without codes reaches the procedure exactly once.
            var codes = req.lstInsuranceCode?.Length > 0 ? req.lstInsuranceCode : new[] { string.Empty };
            int last = 0;
            foreach (var code in codes)
            {
                var p = new DynamicParameters();
                p.Add("@Id", req.Id, DbType.Int32);
                p.Add("@Country", req.Country ?? string.Empty, DbType.String);
                p.Add("@InsuranceCode", code ?? string.Empty, DbType.String);
                p.Add("@CreatedBy", createdBy ?? string.Empty, DbType.String);
                p.Add("@IsActive", req.IsActive, DbType.Boolean);
                // Each call's scalar replaces last only when it is not null. For codes ["A","B"]
                // returning 7 and then null, the method returns 7.
                last = await conn.ExecuteScalarAsync<int?>("SaveInsurancePlanConfig", p, commandType: CommandType.StoredProcedure) ?? last;
            }
            return last;
        }
        catch (Exception ex)
        {
            // If a later code throws, the method returns 0 even though the calls for earlier codes
            // have already run.
            _logger.LogWarning(ex, "SaveInsurancePlanConfig failed for Id={Id}", req.Id);
            return 0;
        }
    }

    public async Task<int> Delete(long id, string createdBy)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int64);
            p.Add("@CreatedBy", createdBy ?? string.Empty, DbType.String);
            // A null scalar from the procedure gives 0, the same value a failure gives.
            return await conn.ExecuteScalarAsync<int?>("DeleteInsurancePlanConfig", p, commandType: CommandType.StoredProcedure) ?? 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteInsurancePlanConfig failed for Id={Id}", id);
            return 0;
        }
    }

    /// <summary>
    /// Column names must match what both GetAllInsurancePlanConfig and GetInsurancePlanConfig
    /// return, since List and GetById share this mapping.
    /// </summary>
    private static InsurancePlanConfigItemDTO Map(IDictionary<string, object> d) => new()
    {
        Id            = RowAccess.GetInt(d, "Id"),
        Country       = RowAccess.GetString(d, "Country"),
        InsuranceCode = RowAccess.GetString(d, "InsuranceCode"),
        IsActive      = RowAccess.GetBool(d, "IsActive"),
        CreatedBy     = RowAccess.GetString(d, "CreatedBy"),
        CreatedDate   = RowAccess.GetDateTime(d, "CreatedDate"),
    };
}
