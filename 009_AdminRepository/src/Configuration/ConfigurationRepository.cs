/*
 * Reads and writes configuration types and their sectioned key/value settings through stored
 * procedures, opening a new connection from the injected factory on every call. GetSettings folds
 * flat result rows into one group per section. SaveSettings first upserts the section header, then
 * writes each key against the id that call returns, so keys are written only after a positive
 * header id. The read, toggle and delete methods log failures as warnings and return empty or
 * false, while both save methods let exceptions reach the caller.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.Configuration;

// Configuration-type metadata + key/value settings (ConfigurationType_* and
// ConfigurationSettings_*). Reads, toggle and delete are best-effort (empty / false on DB
// failure); SaveType and SaveSettings let the service decide how to report failures.
public class ConfigurationRepository : IConfigurationRepository
{
    /// <summary>
    /// Connection factory; each method creates its own connection from it and disposes it when the
    /// method ends.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ConfigurationRepository> _logger;

    public ConfigurationRepository(IDbConnectionFactory cf, ILogger<ConfigurationRepository> logger)
    { _cf = cf; _logger = logger; }

    /// <summary>
    /// Passes both filters straight to the procedure and returns whatever rows it yields; on any
    /// exception the caller gets an empty list, so an empty result can mean either no match or a
    /// failed query.
    /// </summary>
    public async Task<List<ConfigurationTypeDTO>> GetTypes(int idType, bool onlyActive)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IDType", idType, DbType.Int32);
            p.Add("@OnlyActive", onlyActive, DbType.Boolean);
            return (await c.QueryAsync<ConfigurationTypeDTO>("ConfigurationType_Select", p, commandType: CommandType.StoredProcedure)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ConfigurationType_Select failed"); return new List<ConfigurationTypeDTO>(); }
    }

    // Lets engine failures propagate so the service decides how to report them.
    public async Task<int> SaveType(ConfigurationTypeSaveRequest req, long createdBy)
    {
        using var c = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@IDType", req.IDType, DbType.Int32);
        p.Add("@ConfigurationType", req.ConfigurationType, DbType.String);
        p.Add("@ConfigurationDesc", req.ConfigurationDesc, DbType.String);
        p.Add("@IsActive", req.IsActive, DbType.Boolean);
        p.Add("@CreatedBy", createdBy, DbType.Int64);
        // Returns the raw affected-row count from the procedure rather than a success flag.
        return await c.ExecuteAsync("ConfigurationType_InsertUpdate", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<bool> ToggleType(int idType, bool nextIsActive, long modifiedBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IDType", idType, DbType.Int32);
            p.Add("@IsActive", nextIsActive, DbType.Boolean);
            p.Add("@CreatedBy", modifiedBy, DbType.Int64);
            // Succeeds only if at least one row was affected, so a nonexistent id gives false just
            // as an exception does.
            return (await c.ExecuteAsync("ConfigurationType_ChangeStatus", p, commandType: CommandType.StoredProcedure)) > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ConfigurationType_ChangeStatus failed for IDType={Id}", idType); return false; }
    }

    public async Task<List<ConfigurationSettingsDTO>> GetSettings(int idConfiguration, string? description)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IDConfiguration", idConfiguration, DbType.Int32);
            // A null description is sent as an empty string, never as a database null.
            p.Add("@Description", description ?? string.Empty, DbType.String);
            var rows = (await c.QueryAsync("ConfigurationSettings_Select", p, commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
            // Rows are grouped by section name ignoring case. For example, rows (Main, k1), (main,
            // k2) and (Other, k3) become two groups: one holding k1 and k2, and one holding k3.
            var map = new Dictionary<string, ConfigurationSettingsDTO>(StringComparer.OrdinalIgnoreCase);
            foreach (var r in rows)
            {
                // A null section name is grouped under the empty string, together with rows whose
                // name is already empty.
                var section = RowAccess.GetString(r, "SectionName") ?? string.Empty;
                // The first row seen for a section supplies the group's header fields; later rows
                // in that section add only their key data.
                if (!map.TryGetValue(section, out var g))
                {
                    g = new ConfigurationSettingsDTO
                    {
                        IDConfiguration = RowAccess.GetInt(r, "IDConfiguration"),
                        IDType = RowAccess.GetInt(r, "IDType"),
                        ConfigurationType = RowAccess.GetString(r, "ConfigurationType"),
                        ConfigurationDesc = RowAccess.GetString(r, "ConfigurationDesc"),
                        SectionName = section,
                    };
                    map[section] = g;
                }
                // Every row, including the one that created the group, adds one key entry to its
                // section.
                g.Configuration.Add(new ConfigurationKeyDTO
                {
                    IDKey = RowAccess.GetInt(r, "IDKey"),
                    CKey = RowAccess.GetString(r, "CKey"),
                    CValue = RowAccess.GetString(r, "CValue"),
                    CDescription = RowAccess.GetString(r, "CDesc"),
                });
            }
            // Returns one DTO per distinct section; sections with no rows do not appear.
            return map.Values.ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ConfigurationSettings_Select failed"); return new List<ConfigurationSettingsDTO>(); }
    }

    public async Task<int> SaveSettings(ConfigurationSettingsSaveRequest req, long createdBy)
    {
        using var c = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@IDType", req.IDType, DbType.Int32);
        p.Add("@IDConfiguration", req.IDConfiguration, DbType.Int32);
        p.Add("@CreatedOn", DateTime.Now, DbType.DateTime);
        p.Add("@CreatedBy", createdBy, DbType.Int64);
        p.Add("@SectionName", req.SectionName, DbType.String);
        // The scalar result is taken as the id of the saved section and is the id every key below
        // is written against.
        var idConfiguration = await c.ExecuteScalarAsync<int>("ConfigurationSettings_InsertUpdate", p, commandType: CommandType.StoredProcedure);

        // A zero or negative id stops the save before any key is written, and the caller receives
        // 0.
        if (idConfiguration <= 0) return 0;

        int flag = 0;
        // Keys go over the same open connection one call at a time, in list order, and an
        // exception on any key ends the method with earlier keys already written.
        foreach (var kv in req.Configuration)
        {
            var pp = new DynamicParameters();
            pp.Add("@IDConfiguration", idConfiguration, DbType.Int32);
            pp.Add("@IDKey", kv.IDKey, DbType.Int32);
            pp.Add("@CKey", kv.CKey ?? string.Empty, DbType.String);
            pp.Add("@CValue", kv.CValue ?? string.Empty, DbType.String);
            pp.Add("@CDesc", kv.CDescription ?? string.Empty, DbType.String);
            // @Flag carries the key's position in the request, so three keys are sent with 0, 1
            // and 2.
            pp.Add("@Flag", flag, DbType.Int32);
            await c.ExecuteAsync("ConfigurationSettingsKeys_InsertUpdate", pp, commandType: CommandType.StoredProcedure);
            flag++;
        }
        // An empty key list still returns the positive section id.
        return idConfiguration;
    }

    public async Task<bool> DeleteSettings(int idConfiguration, int idKey, long modifiedBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@IDConfiguration", idConfiguration, DbType.Int32);
            p.Add("@IDKey", idKey, DbType.Int32);
            p.Add("@ModifiedBy", modifiedBy, DbType.Int64);
            // As with ToggleType, zero affected rows and a caught exception both produce false.
            return (await c.ExecuteAsync("ConfigurationSettings_Delete", p, commandType: CommandType.StoredProcedure)) > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "ConfigurationSettings_Delete failed (IDConfiguration={Id} IDKey={Key})", idConfiguration, idKey); return false; }
    }
}
