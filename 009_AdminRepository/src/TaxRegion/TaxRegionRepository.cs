/*
 * Reads and writes tax regions through stored procedures, opening a new connection from the
 * injected factory for each call and disposing it when the call ends. Listing and single lookup
 * share one procedure and differ only in whether an ID parameter is sent. Saves and deletes pass
 * the acting user and the current local time so the database can record the change.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.TaxRegion;

public class TaxRegionRepository(IDbConnectionFactory cf) : ITaxRegionRepository
{
    public async Task<List<TaxRegionRow>> GetAll()
    {
        using var conn = cf.Create();
        var rows = await conn.QueryAsync<TaxRegionRow>(
            "GetTaxRegion", commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    public async Task<TaxRegionRow?> GetById(int regionId)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@ID", regionId, DbType.Int32);
        return await conn.QueryFirstOrDefaultAsync<TaxRegionRow>(
            "GetTaxRegion", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<int> Save(SaveTaxRegionRequest req, string userName, string change)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@RegionId", req.RegionId, DbType.Int32);
        p.Add("@RegionCode", req.RegionCode ?? string.Empty, DbType.String);
        p.Add("@RegionName", req.RegionName ?? string.Empty, DbType.String);
        p.Add("@Countries", req.Countries ?? string.Empty, DbType.String);
        p.Add("@IsActive", req.IsActive, DbType.Boolean);
        // A null change falls back on the ID, so RegionId 7 gives Updated and RegionId 0 gives
        // Created.
        p.Add("@Change", change ?? (req.RegionId > 0 ? "Updated" : "Created"), DbType.String);
        p.Add("@ChangedBy", userName ?? string.Empty, DbType.String);
        p.Add("@Date", DateTime.Now, DbType.DateTime);
        return await conn.ExecuteAsync(
            "SaveUpdateTaxRegion", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<int> Delete(int regionId, string userName)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@ID", regionId, DbType.Int64);
        p.Add("@ChangedBy", userName ?? string.Empty, DbType.String);
        p.Add("@Date", DateTime.Now, DbType.DateTime);
        return await conn.ExecuteAsync(
            "DeleteTaxRegion", p, commandType: CommandType.StoredProcedure);
    }
}
