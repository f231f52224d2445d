/*
 * Reads, saves, toggles and deletes branch units through stored procedures, opening a new
 * connection for each call. Nothing here catches exceptions, so any database error reaches the
 * caller. GetAll adds a display label for the unit type when the query returns none, and
 * GetByCompanyId builds on GetAll.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.BranchUnit;

public class BranchUnitRepository : IBranchUnitRepository
{
    private readonly IDbConnectionFactory _conn;

    public BranchUnitRepository(IDbConnectionFactory conn) => _conn = conn;

    /// <summary>
    /// Both filters default to 0, which is what GetByCompanyId passes.
    /// </summary>
    public async Task<List<BranchUnitDTO>> GetAll(int branchUnitType = 0, long branchUnitId = 0)
    {
        using var c = _conn.Create();
        var p = new DynamicParameters();
        p.Add("@BranchUnitTypeId", branchUnitType, DbType.Int32);
        p.Add("@BranchUnitId", branchUnitId, DbType.Int64);

        var list = (await c.QueryAsync<BranchUnitDTO>("GetBranchUnit", p, commandType: CommandType.StoredProcedure)).ToList();
        foreach (var r in list)
        {
            // The label is set only when the query left it null or empty: type 2 gives
            // "Corporate", and any other type, such as 0 or 1, gives "Main".
            if (string.IsNullOrEmpty(r.BranchUnitTypeText))
                r.BranchUnitTypeText = r.BranchUnitType switch
                {
                    (int)BranchunitType.Corporate => "Corporate",
                    _ => "Main",
                };
        }
        return list;
    }

    public async Task<BranchUnitDTO?> GetById(long branchUnitId)
    {
        using var c = _conn.Create();
        var p = new DynamicParameters();
        p.Add("@BranchUnitId", branchUnitId, DbType.Int64);

        // Only the unit id is passed, and no label is added, so the type text stays as returned.
        // Gives null when no row comes back.
        return (await c.QueryAsync<BranchUnitDTO>("GetBranchUnit", p, commandType: CommandType.StoredProcedure)).FirstOrDefault();
    }

    public async Task<long> Save(BranchUnitDTO dto)
    {
        using var c = _conn.Create();
        var p = new DynamicParameters();
        p.Add("@BranchUnitId", dto.BranchUnitId, DbType.Int64);
        p.Add("@CompanyId", dto.CompanyId, DbType.Int32);
        p.Add("@BranchUnit", dto.BranchUnit, DbType.String);
        p.Add("@BranchUnitType", dto.BranchUnitType, DbType.Int32);
        // A null SubDomainUrl or BranchLogo is sent as an empty string.
        p.Add("@SubDomainUrl", dto.SubDomainUrl ?? string.Empty, DbType.String);
        p.Add("@BranchLogo", dto.BranchLogo ?? string.Empty, DbType.String);

        var scalar = await c.ExecuteScalarAsync<object?>("InsertBranchUnit", p, commandType: CommandType.StoredProcedure);
        // Reads the first column of the first result row. A null result gives 0, and other numeric
        // types are converted to long.
        return scalar == null ? 0 : Convert.ToInt64(scalar);
    }

    public async Task<int> ToggleActive(long branchUnitId)
    {
        using var c = _conn.Create();
        var p = new DynamicParameters();
        p.Add("@BranchUnitId", branchUnitId, DbType.Int64);
        // No target state is passed, so the procedure decides the new state. Returns the
        // affected-row count.
        return await c.ExecuteAsync("BranchUnitDisableActivateById", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<int> Delete(long branchUnitId)
    {
        using var c = _conn.Create();
        var p = new DynamicParameters();
        p.Add("@BranchUnitId", branchUnitId, DbType.Int64);
        return await c.ExecuteAsync("DeleteBranchUnit", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<List<BranchUnitDTO>> GetByCompanyId(int companyId)
    {
        // Loads every unit with the default filters, then filters in memory. No match gives an
        // empty list.
        var all = await GetAll();
        return all.Where(x => x.CompanyId == companyId).ToList();
    }
}
