/*
 * Lists, reads, saves and deletes point-of-sale routing rows and toggles the IP-wise setting, each
 * call using its own connection and one stored procedure. The isIpWise flag picks between two list
 * procedures, and the request's POSId picks between two save procedures. Both list and single-row
 * results pass through Map, which reads each value from either of two column names. Every method
 * catches exceptions, logs a warning and returns an empty list, null or 0, so callers see a
 * failure only as those values.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Extensions.Logging;
namespace Admin.Repository.PosManagement;

public class PosManagementRepository : IPosManagementRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<PosManagementRepository> _logger;

    public PosManagementRepository(IDbConnectionFactory cf, ILogger<PosManagementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<PosManagementItemDTO>> List(bool isIpWise)
    {
        // true selects SelectAllPOSDetails and false selects SelectAllPOSDetailsNew.
        var sp = isIpWise ? "SelectAllPOSDetails" : "SelectAllPOSDetailsNew";
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync(sp, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "{Sp} failed", sp);
            return [];
        }
    }

    public async Task<PosManagementItemDTO?> GetById(int posId)
    {
        try
        {
            using var conn = _cf.Create();
            var ps = new DynamicParameters();
            ps.Add("@POSId", posId, DbType.Int32);
            var rows = await conn.QueryAsync(
                "SelectSpecificPOSDetailsNew", ps, commandType: CommandType.StoredProcedure);
            // Only the first mapped row is returned; null means either no row or a failed query.
            return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectSpecificPOSDetailsNew failed for POSId={POSId}", posId);
            return null;
        }
    }

    public async Task<int> Save(PosManagementSaveRequest req, string modifiedBy)
    {
        // A POSId of 0 goes to UpdatePOSDetailsNew and any other value goes to
        // POSDetailsUpdatesNew, and both receive the same parameter set.
        var sp = req.POSId == 0 ? "UpdatePOSDetailsNew" : "POSDetailsUpdatesNew";
        try
        {
            using var conn = _cf.Create();
            var ps = new DynamicParameters();
            // A MetaTypeId of 1000 is sent as 0, and every other value passes unchanged. Example:
            // 1000 becomes 0, while 3 stays 3.
            var metatype = req.MetaTypeId == 1000 ? 0 : req.MetaTypeId;
            ps.Add("@MetatypeId", metatype, DbType.Int32);
            ps.Add("@DefaultApiId", req.DefaultApi, DbType.Int32);
            ps.Add("@DefaultHapId", req.DefaultHapId, DbType.Int32);
            ps.Add("@ApiId", req.ApiId, DbType.Int32);
            ps.Add("@HapId", req.HapId, DbType.Int32);
            // Null strings here and below are sent as empty strings, never as database nulls.
            ps.Add("@CountryCode", req.CountryCode ?? string.Empty, DbType.String);
            ps.Add("@ModifiedBy", modifiedBy ?? string.Empty, DbType.String);
            ps.Add("@POSId", req.POSId, DbType.Int32);
            ps.Add("@IsDefaultHap", req.IsDefaultHap, DbType.Int32);
            ps.Add("@Airport", req.Airport ?? string.Empty, DbType.String);
            // Stamped with the current UTC time on every save, regardless of the request.
            ps.Add("@AirportUpdate", DateTime.UtcNow, DbType.DateTime);
            ps.Add("@CabinType", req.CabinType ?? string.Empty, DbType.String);
            ps.Add("@AirlineCode", req.AirlineCode ?? string.Empty, DbType.String);
            ps.Add("@CountryAirpotCode", req.CountryAirpotCode ?? string.Empty, DbType.String);
            ps.Add("@IsIpwise", req.IsIpWise, DbType.Boolean);
            ps.Add("@SalesChanelID", req.SalesChanelID, DbType.Int32);
            // Returns the affected-row count the procedure reports; 0 also stands for a logged
            // failure.
            return await conn.ExecuteAsync(sp, ps, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "{Sp} failed for POSId={POSId}", sp, req.POSId);
            return 0;
        }
    }

    public async Task<int> Delete(int posId)
    {
        try
        {
            using var conn = _cf.Create();
            var ps = new DynamicParameters();
            ps.Add("@POSId", posId, DbType.Int32);
            // Returns the reported affected-row count, or 0 after a logged failure.
            return await conn.ExecuteAsync(
                "DeleteSpecificPOSDetailsNew", ps, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteSpecificPOSDetailsNew failed for POSId={POSId}", posId);
            return 0;
        }
    }

    public async Task<int> EnableDisable(bool isIpWise)
    {
        try
        {
            using var conn = _cf.Create();
            var ps = new DynamicParameters();
            ps.Add("@IsIpWise", isIpWise, DbType.Boolean);
            // The flag is passed through unchanged, and the reported row count is returned, or 0
            // after a logged failure.
            return await conn.ExecuteAsync(
                "EnableDisablePOSSettings", ps, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "EnableDisablePOSSettings failed for IsIpWise={IsIpWise}", isIpWise);
            return 0;
        }
    }

    /// <summary>
    /// Each paired lookup prefers the first column name. An int falls back to the second name when
    /// the first reads 0, and a string falls back when the first reads null, so an empty string in
    /// the first column is kept. Example: POSId 0 with Id 12 maps to 12, while POSId 5 with Id 12
    /// maps to 5. IsActive is read with true passed as its fallback.
    /// </summary>
    private static PosManagementItemDTO Map(IDictionary<string, object> d) => new()
    {
        POSId = RowAccess.GetInt(d, "POSId") != 0 ? RowAccess.GetInt(d, "POSId") : RowAccess.GetInt(d, "Id"),
        MetaTypeId = RowAccess.GetInt(d, "PropertyId") != 0
            ? RowAccess.GetInt(d, "PropertyId")
            : RowAccess.GetInt(d, "MetaTypeId"),
        DefaultApi = RowAccess.GetInt(d, "DefaultAPI"),
        DefaultHapId = RowAccess.GetInt(d, "DefaultHAP"),
        ApiId = RowAccess.GetInt(d, "Api") != 0 ? RowAccess.GetInt(d, "Api") : RowAccess.GetInt(d, "ApiId"),
        HapId = RowAccess.GetInt(d, "HAPID") != 0 ? RowAccess.GetInt(d, "HAPID") : RowAccess.GetInt(d, "HapId"),
        ApiName = RowAccess.GetString(d, "APIName") ?? RowAccess.GetString(d, "API"),
        CountryCode = RowAccess.GetString(d, "CountryId") ?? RowAccess.GetString(d, "CountryCode"),
        CountryName = RowAccess.GetString(d, "CountryName"),
        CountryAirpotCode = RowAccess.GetString(d, "CountryAirpotCode"),
        Airport = RowAccess.GetString(d, "AirportCode") ?? RowAccess.GetString(d, "Airport"),
        CabinType = RowAccess.GetString(d, "CabinType"),
        AirlineCode = RowAccess.GetString(d, "AirlineCode"),
        IsDefaultHap = RowAccess.GetBool(d, "IsDefaultHap"),
        IsIpWise = RowAccess.GetBool(d, "IsIpwise"),
        SalesChanelID = RowAccess.GetInt(d, "SalesChanelID"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        PCCName = RowAccess.GetString(d, "PCCName") ?? RowAccess.GetString(d, "HAPID_Name")
    };
}
