/*
 * Reads, saves and deletes page meta tag rows through stored procedures, opening a fresh
 * connection from the factory for each call and disposing it when the call ends. GetAll maps each
 * row through Map, and GetById reuses GetAll and filters in memory instead of calling its own
 * procedure. Every failure is logged as a warning and becomes an empty list, null, false or zero,
 * so callers cannot tell a failed call from an empty result.
 */
using System.Data;
using System.Data.Common;
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.MetaTags;

public class MetaTagsRepository : IMetaTagsRepository
{
    private readonly IDbConnectionFactory    _factory;
    private readonly ILogger<MetaTagsRepository> _logger;

    public MetaTagsRepository(IDbConnectionFactory cf, ILogger<MetaTagsRepository> logger)
    {
        _factory = cf; _logger = logger;
    }

    public async Task<List<MetaTagsDTO>> GetAll()
    {
        try
        {
            using DbConnection conn = _factory.Create();
            var rows = await conn.QueryAsync("SelectAllMetaTags", commandType: CommandType.StoredProcedure);
            // Dapper's non-generic QueryAsync yields dynamic rows that can be cast to dictionaries
            // keyed by column name, which is the shape Map reads.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectAllMetaTags failed"); return new(); }
    }

    public async Task<MetaTagsDTO?> GetById(int id)
    {
        if (id <= 0) return null;
        // Ids of zero or below return null without a query; otherwise the whole table is loaded,
        // so a failed load also yields null here.
        return (await GetAll()).FirstOrDefault(r => r.Id == id);
    }

    public async Task<bool> Save(MetaTagsSaveRequest req)
    {
        try
        {
            using DbConnection conn = _factory.Create();
            var p = new DynamicParameters();
            // Null request fields are sent as empty strings, so these parameters never carry a
            // null value.
            p.Add("@Title",             req.Title             ?? string.Empty);
            p.Add("@Description",       req.Description       ?? string.Empty);
            p.Add("@Keywords",          req.KeyWords          ?? string.Empty);
            p.Add("@FooterData",        req.FooterContent     ?? string.Empty);
            p.Add("@FooterDataArbic",   req.FooterContentArbic?? string.Empty);
            p.Add("@Pagename",          req.Page              ?? string.Empty);
            var rows = await conn.ExecuteAsync("InsertMetaTags", p, commandType: CommandType.StoredProcedure);
            // Any non-negative count, including zero rows affected, is reported as success.
            return rows >= 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertMetaTags failed for Page={Page}", req.Page); return false; }
    }

    public async Task<int> Delete(int id)
    {
        if (id <= 0) return 0;
        try
        {
            using DbConnection conn = _factory.Create();
            var p = new DynamicParameters();
            // The id is sent as a decimal parameter; the result is the affected-row count, so zero
            // also covers rejected ids and logged failures.
            p.Add("@Id", id, DbType.Decimal);
            return await conn.ExecuteAsync("DeleteMetaTagById", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteMetaTagById failed for Id={Id}", id); return 0; }
    }

    private static MetaTagsDTO Map(IDictionary<string, object> d) => new()
    {
        Id                = RowAccess.GetInt   (d, "Id"),
        Page              = RowAccess.GetString(d, "Page"),
        Title             = RowAccess.GetString(d, "Title"),
        Description       = RowAccess.GetString(d, "Description"),
        KeyWords          = RowAccess.GetString(d, "Keywords"),
        FooterContent     = RowAccess.GetString(d, "FooterData"),
        FooterContentArbic= RowAccess.GetString(d, "FooterDataArbic")
    };
}
