/*
 * Stores manual ticketing rules, keyed by airline, route, cabin, class and API id, with each
 * operation being a single stored-procedure call on its own connection from the injected factory.
 * List reads every rule and converts the rows through Map. Save sends one rule, and Delete and
 * Toggle act on one rule by id. No method throws: each logs a warning and returns an empty list,
 * false or 0. Delete and Toggle also return 0 without calling the database for ids of zero or
 * less.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.ManualTicketConfiguration;

/// <summary>
/// Manual ticket configuration repository. Stored procedures:
///
///   SelectAllManuvalTicketDetails       — no params
///   InsertManualTicketConfigurationDetails — 11 params
///     Params: @ManuvalTicketId, @AirlineCode, @SourceCode, @DestinationCode,
///             @CabinCode, @ClassCode, @APIId, @TodayDate, @IsActive,
///             @IsActiveSource, @IsActiveDestination
///   DeleteManualTicketByID              — @ManuvalTicketId
///   DisableEnableManuvalTicketConfiguration — @ManualTicketID, @Flag
/// </summary>
public class ManualTicketConfigurationRepository : IManualTicketConfigurationRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<ManualTicketConfigurationRepository> _logger;

    public ManualTicketConfigurationRepository(IDbConnectionFactory cf, ILogger<ManualTicketConfigurationRepository> logger)
    { _cf = cf; _logger = logger; }

    public async Task<List<ManualTicketConfigurationDTO>> List()
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("SelectAllManuvalTicketDetails", commandType: CommandType.StoredProcedure);
            // Rows from the untyped query are read as dictionaries so Map can pick columns by
            // name. An exception yields an empty list, which looks the same as having no rules.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAllManuvalTicketDetails failed");
            return new List<ManualTicketConfigurationDTO>();
        }
    }

    public async Task<bool> Save(ManualTicketConfigurationSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // The parameter spelling differs from the property name. The parameter names are the
            // ones the procedure takes and must stay as written.
            p.Add("@ManuvalTicketId",      req.ManualTicketId,      DbType.Int64);
            p.Add("@AirlineCode",          req.AirlineCode,         DbType.String);
            p.Add("@SourceCode",           req.SourceCode,          DbType.String);
            p.Add("@DestinationCode",      req.DestinationCode,     DbType.String);
            p.Add("@CabinCode",            req.CabinCode,           DbType.String);
            p.Add("@ClassCode",            req.ClassCode,           DbType.String);
            p.Add("@APIId",                req.ApiId,               DbType.Int32);
            // The configuration date is the server's local time at save. List reads it back from
            // the TodayDate column as ConfigurationDate.
            p.Add("@TodayDate",            DateTime.Now,            DbType.DateTime);
            p.Add("@IsActive",             req.IsActive,            DbType.Boolean);
            // The request's IsInclude flags are sent as the IsActiveSource and IsActiveDestination
            // parameters, and Map reverses this pairing when reading.
            p.Add("@IsActiveSource",       req.IsIncludeSource,     DbType.Boolean);
            p.Add("@IsActiveDestination",  req.IsIncludeDestination, DbType.Boolean);

            var rows = await c.ExecuteAsync(
                "InsertManualTicketConfigurationDetails", p, commandType: CommandType.StoredProcedure);
            // ExecuteAsync gives the affected-row count reported by the server. Any count of zero
            // or more is treated as success, and an exception gives false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertManualTicketConfigurationDetails failed");
            return false;
        }
    }

    public async Task<int> Delete(long manualTicketId)
    {
        // Guard: an id of 0 or less returns 0 at once, the same value as "nothing deleted" or a
        // failure.
        if (manualTicketId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ManuvalTicketId", manualTicketId, DbType.Int64);
            // Returns the server's affected-row count, so a positive number means at least one row
            // was reported as removed.
            return await c.ExecuteAsync(
                "DeleteManualTicketByID", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteManualTicketByID failed for {Id}", manualTicketId);
            return 0;
        }
    }

    /// <summary>
    /// nextIsActive is the state to set, not the current one: true enables the rule and false
    /// disables it. The return value follows the same rule as Delete, giving 0 on a guard or
    /// failure and otherwise the affected-row count.
    /// </summary>
    public async Task<int> Toggle(long manualTicketId, bool nextIsActive)
    {
        if (manualTicketId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // This procedure spells the id parameter @ManualTicketID, unlike the others, and the
            // name must match it.
            p.Add("@ManualTicketID", manualTicketId, DbType.Int64);
            p.Add("@Flag",           nextIsActive,   DbType.Boolean);
            return await c.ExecuteAsync(
                "DisableEnableManuvalTicketConfiguration", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DisableEnableManuvalTicketConfiguration failed for {Id}", manualTicketId);
            return 0;
        }
    }

    /// <summary>
    /// Column names must match the result set exactly, for example "ManuvalTicketId" and "APIID".
    /// The two include flags pass true as the fallback argument to GetBoolOr.
    /// </summary>
    private static ManualTicketConfigurationDTO Map(IDictionary<string, object?> d) => new()
    {
        ManualTicketId      = RowAccess.GetLong(d, "ManuvalTicketId"),
        AirlineCode         = RowAccess.GetString(d, "AirlineCode"),
        SourceCode          = RowAccess.GetString(d, "SourceCode"),
        DestinationCode     = RowAccess.GetString(d, "DestinationCode"),
        CabinCode           = RowAccess.GetString(d, "CabinCode"),
        ClassCode           = RowAccess.GetString(d, "ClassCode"),
        ApiId               = RowAccess.GetInt(d, "APIID"),
        ConfigurationDate   = RowAccess.GetDateTime(d, "TodayDate"),
        IsActive            = RowAccess.GetBool(d, "IsActive"),
        IsIncludeSource     = RowAccess.GetBoolOr(d, "IsActiveSource", true),
        IsIncludeDestination = RowAccess.GetBoolOr(d, "IsActiveDestination", true),
    };
}
