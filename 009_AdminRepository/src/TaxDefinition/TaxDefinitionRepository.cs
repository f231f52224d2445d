/*
 * Lists, fetches, saves and deletes tax definitions through stored procedures, creating and
 * disposing one connection from the injected factory for each call. Save and Delete send the
 * acting user as @CreatedBy and read back a single scalar, which becomes 0 when the procedure
 * returns no row.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.TaxDefinition;

public class TaxDefinitionRepository(IDbConnectionFactory cf) : ITaxDefinitionRepository
{
    public async Task<List<TaxDefinitionRow>> GetAll()
    {
        using var conn = cf.Create();
        var rows = await conn.QueryAsync<TaxDefinitionRow>(
            "GetAllTaxDefinition", commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    public async Task<TaxDefinitionRow?> GetById(long id)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@Id", id, DbType.Int64);
        // Returns the first mapped row, or null when the procedure returns none.
        return await conn.QueryFirstOrDefaultAsync<TaxDefinitionRow>(
            "GetTaxDefinition", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<long> Save(SaveTaxDefinitionRequest req, string userName)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@Id", req.Id, DbType.Int32);
        // Code and Title go out as empty strings instead of null, while Tax_Scope and Tax_Type are
        // passed exactly as received.
        p.Add("@Code", req.Code ?? string.Empty, DbType.String);
        p.Add("@Title", req.Title ?? string.Empty, DbType.String);
        p.Add("@Tax_Scope", req.Tax_Scope, DbType.String);
        p.Add("@ApplicablePer", req.ApplicablePer, DbType.Decimal);
        p.Add("@Tax_Type", req.Tax_Type, DbType.String);
        p.Add("@IsShow_Financial_Doc", req.IsShow_Financial_Doc, DbType.Boolean);
        p.Add("@CreatedBy", userName ?? string.Empty, DbType.String);
        var result = await conn.ExecuteScalarAsync(
            "SaveTaxDefinition", p, commandType: CommandType.StoredProcedure);
        // A returned scalar of 15 becomes 15, and no row at all gives 0.
        return result == null ? 0 : Convert.ToInt64(result);
    }

    public async Task<int> Delete(long id, string userName)
    {
        using var conn = cf.Create();
        var p = new DynamicParameters();
        p.Add("@Id", id, DbType.Int64);
        p.Add("@CreatedBy", userName ?? string.Empty, DbType.String);
        var result = await conn.ExecuteScalarAsync(
            "DeleteTaxDefinition", p, commandType: CommandType.StoredProcedure);
        return result == null ? 0 : Convert.ToInt32(result);
    }
}
