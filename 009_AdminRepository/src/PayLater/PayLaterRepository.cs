/*
 * Wraps a set of stored procedures behind IPayLaterRepository. Each public method opens its own
 * connection from the injected factory, binds typed parameters, runs one procedure and converts
 * the result. Row-returning calls read Dapper's dynamic rows as dictionaries, and the list and
 * single-item paths share the private Map helper to build PayLaterItemDTO objects. The credential
 * list, credential toggle and auto-ticket day read and save all call PayLaterCredentails and
 * choose its branch through the @Flag value. No state is kept between calls beyond the factory and
 * the logger, so the methods can run in any order.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PayLater;

/// <summary>
/// PayLater settings + credential ops via Dapper -> <c>GetPayLaterSettings</c>,
/// <c>EditPayLaterSettings</c>, <c>SavePayLaterSettings</c>, <c>DisablePayLaterSettings</c>,
/// <c>DeletePayLaterSettings</c>, <c>GetPayLaterAdditionalSettings</c>,
/// <c>SavePayLaterAdditionalSettings</c>, and the <c>PayLaterCredentails</c>
/// switch-proc (Flag 4 list / 7 toggle / 9 save-days / 10 get-days).
/// </summary>
public class PayLaterRepository : IPayLaterRepository
{
    /// <summary>
    /// Source of a fresh connection for every call; each method disposes its own connection through
    /// a using declaration, so no connection outlives a single method.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    /// <summary>
    /// Receives a warning for every exception caught below, since callers only ever see an empty
    /// list, null or 0.
    /// </summary>
    private readonly ILogger<PayLaterRepository> _logger;

    /// <summary>
    /// Both dependencies are stored as given and used by every method.
    /// </summary>
    public PayLaterRepository(IDbConnectionFactory cf, ILogger<PayLaterRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    // ----- settings ------------------------------------------------------

    public async Task<List<PayLaterItemDTO>> ListSettings()
    {
        try
        {
            // The using declaration disposes the connection when the method leaves, whether it
            // returns normally or through the catch block.
            using var c = _cf.Create();
            // Dapper's untyped QueryAsync yields rows that can be read as string-keyed
            // dictionaries, which is the shape Map reads columns from.
            return (await c.QueryAsync("GetPayLaterSettings",
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetPayLaterSettings failed");
            return new List<PayLaterItemDTO>();
        }
    }

    // ----- credentials ---------------------------------------------------

    public async Task<List<PayLaterItemDTO>> ListCredentials()
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Flag 4 selects the listing branch of the shared procedure; the same procedure
            // handles the toggle (7), the day save (9) and the day read (10).
            p.Add("@Flag", 4, DbType.Int32);
            return (await c.QueryAsync("PayLaterCredentails", p,
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "PayLaterCredentails (list) failed");
            return new List<PayLaterItemDTO>();
        }
    }

    public async Task<PayLaterItemDTO?> GetById(int id)
    {
        // Ids of zero or below return null at once, without opening a connection.
        if (id <= 0) return null;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PayLaterID", id, DbType.Int32);
            var rows = (await c.QueryAsync("EditPayLaterSettings", p,
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
            // Only the first row is mapped, and any extra rows are ignored. With no rows the
            // result is null, the same as after an exception.
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "EditPayLaterSettings failed for {Id}", id);
            return null;
        }
    }

    public async Task<int> SaveSettings(PayLaterSettingsSaveRequest req, string createdBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // PayLaterID is passed as given, so the procedure decides from its value whether to
            // insert or update.
            p.Add("@PayLaterID", req.PayLaterID, DbType.Int32);
            p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
            p.Add("@ApiId", req.ApiId, DbType.Int32);
            // Missing text fields are sent as empty strings rather than NULL. The one exception is
            // JourneyType, which falls back to "Oneway".
            p.Add("@AirlineCode", req.AirlineCode ?? string.Empty, DbType.String);
            p.Add("@ExcludeAirlineCode", req.ExcludeAirlineCode ?? string.Empty, DbType.String);
            p.Add("@Source", req.Source ?? string.Empty, DbType.String);
            p.Add("@Destination", req.Destination ?? string.Empty, DbType.String);
            p.Add("@PayLaterCharge", req.PayLaterCharge, DbType.Double);
            p.Add("@PayLaterChargeIsPercentage", req.PayLaterChargeIsPercentage, DbType.Boolean);
            p.Add("@DownPayment", req.DownPayment, DbType.Double);
            p.Add("@DownPaymentIsPercentage", req.DownPaymentIsPercentage, DbType.Boolean);
            p.Add("@JourneyType", req.JourneyType ?? "Oneway", DbType.String);
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            p.Add("@CreatedBy", createdBy ?? string.Empty, DbType.String);
            // The creation stamp comes from the application server's local clock, not from the
            // database.
            p.Add("@CreatedDate", DateTime.Now, DbType.DateTime);
            p.Add("@IsAllCountrySource", req.IsAllCountrySource, DbType.Boolean);
            p.Add("@IsAllCountryDestination", req.IsAllCountryDestination, DbType.Boolean);
            p.Add("@SourceCountry", req.SourceCountry ?? string.Empty, DbType.String);
            p.Add("@DestCountry", req.DestCountry ?? string.Empty, DbType.String);
            p.Add("@IsSourceExcluded", req.IsSourceExcluded, DbType.Boolean);
            p.Add("@IsDestExcluded", req.IsDestExcluded, DbType.Boolean);
            p.Add("@IsSourceAllAirport", req.IsSourceAllAirport, DbType.Boolean);
            p.Add("@IsDestAllAirport", req.IsDestAllAirport, DbType.Boolean);

            // ExecuteScalarAsync returns only the first column of the first row the procedure
            // selects.
            var val = await c.ExecuteScalarAsync("SavePayLaterSettings", p, commandType: CommandType.StoredProcedure);
            // No result gives 0. A DBNull value makes Convert.ToInt32 throw, and the catch block
            // below then also returns 0.
            return val == null ? 0 : Convert.ToInt32(val);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SavePayLaterSettings failed");
            return 0;
        }
    }

    public async Task<int> ToggleSettings(int id)
    {
        // Non-positive ids give 0 without a database call, the same value as a failed call or one
        // that changed no rows.
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PayLaterID", id, DbType.Int32);
            // The result is the affected-row count that the procedure reports through
            // ExecuteAsync.
            return await c.ExecuteAsync("DisablePayLaterSettings", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DisablePayLaterSettings failed for {Id}", id);
            return 0;
        }
    }

    public async Task<int> ToggleCredential(int id)
    {
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            // Flag 7 selects the toggle branch, and @Date carries the server's local time for that
            // change.
            p.Add("@Flag", 7, DbType.Int32);
            p.Add("@Date", DateTime.Now, DbType.DateTime);
            return await c.ExecuteAsync("PayLaterCredentails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "PayLaterCredentails (toggle) failed for {Id}", id);
            return 0;
        }
    }

    public async Task<int> Delete(int id)
    {
        // The same guard as the toggles: ids of zero or below return 0 without a database call.
        if (id <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PayLaterID", id, DbType.Int32);
            // The affected-row count is returned as is, so 0 can mean no matching row as well as a
            // caught failure.
            return await c.ExecuteAsync("DeletePayLaterSettings", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeletePayLaterSettings failed for {Id}", id);
            return 0;
        }
    }

    // ----- additional settings -------------------------------------------

    public async Task<PayLaterAdditionalSettingsDTO?> GetAdditional()
    {
        try
        {
            using var c = _cf.Create();
            var rows = (await c.QueryAsync("GetPayLaterAdditionalSettings",
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
            // An empty result set gives null, the same value the catch block returns, so callers
            // cannot tell "not configured" from "failed".
            if (rows.Count == 0) return null;
            var d = rows[0];
            // The DTO fields read columns with Hour and Days suffixes. PayLaterAvilable is
            // narrowed from the double that GetDouble returns to float.
            return new PayLaterAdditionalSettingsDTO
            {
                PayLaterAdditionalSettingsId = RowAccess.GetInt(d, "PayLaterAdditionalSettingsId"),
                PayLaterAvilable = (float)RowAccess.GetDouble(d, "PayLaterAvilableHour"),
                PayLaterValidity = RowAccess.GetInt(d, "PayLaterValidityDays"),
                PayLaterNotificationMail = RowAccess.GetInt(d, "PayLaterNotificationMailDays")
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetPayLaterAdditionalSettings failed");
            return null;
        }
    }

    public async Task<int> SaveAdditional(PayLaterAdditionalSettingsDTO dto, long createdBy)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // DbType.Single matches the float type of the DTO field, so the value passes through
            // without widening.
            p.Add("@PayLaterAvilable", dto.PayLaterAvilable, DbType.Single);
            p.Add("@PayLaterValidity", dto.PayLaterValidity, DbType.Int32);
            p.Add("@PayLaterNotificationMail", dto.PayLaterNotificationMail, DbType.Int32);
            p.Add("@CreatedBy", createdBy, DbType.Int32);
            p.Add("@CreatedDate", DateTime.Now, DbType.DateTime);
            // The return value is the affected-row count from ExecuteAsync, with 0 on failure.
            return await c.ExecuteAsync("SavePayLaterAdditionalSettings", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SavePayLaterAdditionalSettings failed");
            return 0;
        }
    }

    public async Task<int> GetAutoTicketDays()
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Flag 10 selects the branch that returns the stored auto-ticket day count.
            p.Add("@Flag", 10, DbType.Int32);
            var rows = (await c.QueryAsync("PayLaterCredentails", p,
                commandType: CommandType.StoredProcedure)).Cast<IDictionary<string, object?>>().ToList();
            if (rows.Count == 0) return 0;
            // Single-value result — the column name is unknown; grab the first parseable int.
            foreach (var kv in rows[0])
            {
                // Columns are checked in row order, and nulls are skipped. For a row holding "n/a"
                // and then 7, the first value fails to parse and 7 is returned. If no value
                // parses, the method returns 0.
                if (kv.Value != null && kv.Value is not DBNull &&
                    int.TryParse(kv.Value.ToString(), out var n))
                    return n;
            }
            return 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "PayLaterCredentails (auto-ticket days read) failed");
            return 0;
        }
    }

    public async Task<int> SaveAutoTicketDays(int days)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Flag 9 stores @IDays. The value is passed through without a range check, so zero or
            // negative counts reach the procedure unchanged.
            p.Add("@IDays", days, DbType.Int32);
            p.Add("@Flag", 9, DbType.Int32);
            return await c.ExecuteAsync("PayLaterCredentails", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "PayLaterCredentails (auto-ticket days save) failed");
            return 0;
        }
    }

    // ----- helpers -------------------------------------------------------

    private static PayLaterItemDTO Map(IDictionary<string, object?> d) => new()
    {
        PayLaterID = RowAccess.GetInt(d, "PayLaterID"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId"),
        ApiId = RowAccess.GetInt(d, "ApiId"),
        AirlineCode = RowAccess.GetString(d, "AirlineCode"),
        ExcludeAirlineCode = RowAccess.GetString(d, "ExcludeAirlineCode"),
        Source = RowAccess.GetString(d, "Source"),
        Destination = RowAccess.GetString(d, "Destination"),
        IsAllCountrySource = RowAccess.GetBoolOr(d, "IsAllCountrySource", false),
        IsAllCountryDestination = RowAccess.GetBoolOr(d, "IsAllCountryDestination", false),
        PayLaterCharge = RowAccess.GetDouble(d, "PayLaterCharge"),
        PayLaterChargeIsPercentage = RowAccess.GetBoolOr(d, "PayLaterChargeIsPercentage", true),
        DownPayment = RowAccess.GetDouble(d, "DownPayment"),
        DownPaymentIsPercentage = RowAccess.GetBoolOr(d, "DownPaymentIsPercentage", true),
        JourneyType = RowAccess.GetString(d, "JourneyType"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", false),
        SourceCountry = RowAccess.GetString(d, "SourceCountry"),
        DestCountry = RowAccess.GetString(d, "DestCountry"),
        IsSourceExcluded = RowAccess.GetBoolOr(d, "IsSourceExcluded", false),
        IsDestExcluded = RowAccess.GetBoolOr(d, "IsDestExcluded", false),
        IsSourceAllAirport = RowAccess.GetBoolOr(d, "IsSourceAllAirport", false),
        IsDestAllAirport = RowAccess.GetBoolOr(d, "IsDestAllAirport", false)
    };
}
