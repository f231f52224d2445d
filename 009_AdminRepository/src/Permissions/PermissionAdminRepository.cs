/*
 * Edits the permission tree in dbo.GalvazoPermissionnew with inline SQL, using one connection per
 * call. GetAll and Delete catch every exception, log a warning and return an empty list or 0, so a
 * caller cannot tell a failure from an empty result. Save, ToggleActive and CountChildren let
 * exceptions reach the caller. An id of zero or below means a new row in Save, and the other
 * methods return early for it without running a query.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.Permissions;

public class PermissionAdminRepository : IPermissionAdminRepository
{
    private readonly IDbConnectionFactory            _cf;
    private readonly ILogger<PermissionAdminRepository> _logger;

    public PermissionAdminRepository(IDbConnectionFactory cf,
                                     ILogger<PermissionAdminRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<PermissionAdminDTO>> GetAll()
    {
        try
        {
            using var conn = _cf.Create();
            // Root rows, those with a null ParentId, sort first. Children follow, grouped by
            // ParentId and ordered by name within each group.
            var sql = "SELECT Id, Name, Alias, Description, ParentId, IsActive " +
                      "FROM dbo.GalvazoPermissionnew " +
                      "ORDER BY CASE WHEN ParentId IS NULL THEN 0 ELSE 1 END, ParentId, Name";
            var rows = await conn.QueryAsync<PermissionAdminDTO>(sql);
            return rows.ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAllPermissionRows failed");
            return new();
        }
    }

    public async Task<int> Save(PermissionAdminDTO dto)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@Name",        dto.Name,                DbType.String);
        p.Add("@Alias",       dto.Alias ?? string.Empty, DbType.String);
        p.Add("@Description", dto.Description ?? string.Empty, DbType.String);
        // A null ParentId is stored as NULL, which makes the permission a root.
        p.Add("@ParentId",    dto.ParentId,            DbType.Int32);
        p.Add("@IsActive",    dto.IsActive,            DbType.Boolean);

        // An id of zero or below takes the insert path and returns the identity that
        // SCOPE_IDENTITY gives for that insert. @Id is added only on the update path because the
        // insert text does not use it.
        if (dto.Id <= 0)
        {
            const string ins =
                "INSERT INTO dbo.GalvazoPermissionnew " +
                "(Name, Alias, Description, ParentId, IsActive) " +
                "VALUES (@Name, @Alias, @Description, @ParentId, @IsActive); " +
                "SELECT CAST(SCOPE_IDENTITY() AS int);";
            return await conn.ExecuteScalarAsync<int>(ins, p);
        }

        p.Add("@Id", dto.Id, DbType.Int32);
        const string upd =
            "UPDATE dbo.GalvazoPermissionnew SET " +
            "Name=@Name, Alias=@Alias, Description=@Description, " +
            "ParentId=@ParentId, IsActive=@IsActive" +
            " WHERE Id=@Id";
        await conn.ExecuteAsync(upd, p);
        // Returns the given id even if no row matched the WHERE clause.
        return dto.Id;
    }

    public async Task<int> Delete(int id)
    {
        if (id <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            return await conn.ExecuteAsync(
                "DELETE FROM dbo.GalvazoPermissionnew WHERE Id=@Id", new { Id = id });
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeletePermissionRow failed for Id={Id}", id);
            return 0;
        }
    }

    public async Task<bool?> ToggleActive(int id)
    {
        if (id <= 0) return null;
        using var conn = _cf.Create();
        const string sql =
            "UPDATE dbo.GalvazoPermissionnew SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END" +
            " WHERE Id=@Id; " +
            "SELECT TOP 1 CAST(IsActive AS bit) FROM dbo.GalvazoPermissionnew WHERE Id=@Id;";
        // The flip and the read-back run in one batch. If no row has this id, the query returns no
        // row and the result is null, the same as for an id of zero or below.
        return await conn.QueryFirstOrDefaultAsync<bool?>(sql, new { Id = id });
    }

    public async Task<int> CountChildren(int id)
    {
        if (id <= 0) return 0;
        using var conn = _cf.Create();
        // Counts direct children only; grandchildren are not included.
        return await conn.ExecuteScalarAsync<int>(
            "SELECT COUNT(*) FROM dbo.GalvazoPermissionnew WHERE ParentId=@Id", new { Id = id });
    }
}
