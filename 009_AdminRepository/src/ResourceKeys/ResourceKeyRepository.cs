/*
 * Reads and writes the translated resource texts of one project through stored procedures. The
 * project name is fixed once at construction and sent with every call that works per project. Each
 * method opens its own connection from the factory and disposes it before returning, so no
 * connection state is kept between calls. Failures never throw: they are logged as warnings and
 * become an empty list, false, 0 or the built-in language list, so callers cannot tell a failure
 * from an empty result.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.ResourceKeys;

/// <summary>
/// The per-Project resource grid, powered by the
/// <c>GetResourceForResourceProvider</c> stored proc (params
/// <c>@ProjectName</c>). The project name comes from <see cref="IResourceProjectName"/>.
/// </summary>
public class ResourceKeyRepository : IResourceKeyRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ResourceKeyRepository> _logger;
    /// <summary>
    /// Read once from IResourceProjectName in the constructor and never changed afterwards.
    /// </summary>
    private readonly string _projectName;

    public ResourceKeyRepository(IDbConnectionFactory cf, ILogger<ResourceKeyRepository> logger, IResourceProjectName projectName)
    {
        _cf = cf;
        _logger = logger;
        _projectName = projectName.Value;
    }

    public async Task<List<ResourceRowDTO>> GetAllRows()
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ProjectName", _projectName, DbType.String);
            var rows = await conn.QueryAsync("GetResourceForResourceProvider", p, commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows are cast to dictionaries so columns can be read by name, e.g.
            // RESOURCE_ID into ResourceId and CULTURE_NAME into Culture.
            return rows.Cast<global::System.Collections.Generic.IDictionary<string, object>>()
                .Select(d => new ResourceRowDTO
                {
                    ResourceId = RowAccess.GetLong(d, "RESOURCE_ID"),
                    ResourceName = RowAccess.GetString(d, "RESOURCE_NAME"),
                    ResourceValue = RowAccess.GetString(d, "RESOURCE_VALUE"),
                    Culture = RowAccess.GetString(d, "CULTURE_NAME"),
                    Project = RowAccess.GetString(d, "PROJECT_NAME"),
                    IsApp = RowAccess.GetBool(d, "IsAPP"),
                })
                .ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetResourceForResourceProvider failed");
            // Returning an empty list on error means the grid shows no rows rather than an error.
            return new List<ResourceRowDTO>();
        }
    }

    public async Task<List<ResourceLanguageDTO>> GetLanguages()
    {
        // Languages come from the `GetLanguages` sproc. Defaults to en/ar if the DB has none.
        try
        {
            using var conn = _cf.Create();
            var rows = (await conn.QueryAsync<ResourceLanguageDTO>("GetLanguages", null, commandType: CommandType.StoredProcedure)).ToList();
            if (rows.Count > 0)
            {
                return rows;
            }
        }
        catch (Exception ex)
        {
            // An exception also ends at the en/ar list below, so callers always get at least two
            // languages.
            _logger.LogWarning(ex, "GetLanguages failed — falling back to en/ar defaults");
        }

        return new List<ResourceLanguageDTO>
        {
            new() { LangId = 1, LangCode = "en", LangName = "English" },
            new() { LangId = 2, LangCode = "ar", LangName = "Arabic" },
        };
    }

    public async Task<bool> SaveResource(string resourceName, string resourceValue, string cultureName, bool isApp)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PROJECT_NAME", _projectName, DbType.String);
            p.Add("@resource_name", resourceName, DbType.String);
            // A null value is stored as an empty string rather than sent as a database null.
            p.Add("@resource_value", resourceValue ?? string.Empty, DbType.String);
            p.Add("@culture_name", cultureName, DbType.String);
            p.Add("@IsAPP", isApp, DbType.Boolean);
            var rows = await conn.ExecuteAsync("updateResource", p, commandType: CommandType.StoredProcedure);
            // True only when the procedure reports at least one affected row; zero affected rows
            // gives false just like an exception does.
            return rows > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "updateResource failed for Key={Key} Culture={Culture}", resourceName, cultureName);
            return false;
        }
    }

    public async Task<int> Delete(int resourceId)
    {
        // Ids of zero or below return 0 without opening a connection.
        if (resourceId <= 0)
        {
            return 0;
        }

        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ResourceID", resourceId, DbType.Int32);
            p.Add("@ProjectName", _projectName, DbType.String);
            // The project name is sent alongside the id; the result is the affected-row count the
            // procedure reports.
            return await conn.ExecuteAsync("DeleteResourceKey", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteResourceKey failed for Id={Id}", resourceId);
            return 0;
        }
    }
}
