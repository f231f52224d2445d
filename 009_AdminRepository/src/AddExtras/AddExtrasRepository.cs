/*
 * Lists, loads, saves and deletes the optional paid extras through stored procedures, opening and
 * disposing one connection from the factory per call. The list read and the single-item read both
 * pass Dapper's dynamic rows through Map, so both produce the same shape of AddExtrasDTO. Save
 * sends the full set of scope flags, prices and texts and returns the id scalar the procedure
 * selects, with -1 standing for no id.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.AddExtras;

/// <summary>
/// Add-extras repository. Every call is wrapped in a safe catch that
/// logs a warning and returns a fallback value (empty list, null, -1 or 0).
/// </summary>
public class AddExtrasRepository : IAddExtrasRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<AddExtrasRepository> _logger;
    public AddExtrasRepository(IDbConnectionFactory cf, ILogger<AddExtrasRepository> logger)
    { _cf = cf; _logger = logger; }

    /// <summary>
    /// Returns every row GetAddExtras yields, in the order the procedure returns them.
    /// </summary>
    public async Task<List<AddExtrasDTO>> ListAll()
    {
        try
        {
            using var cn = _cf.Create();
            var rows = await cn.QueryAsync("GetAddExtras", commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetAddExtras failed"); return new List<AddExtrasDTO>(); }
    }

    public async Task<AddExtrasDTO?> GetById(long id)
    {
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ExtrasId", id);
            var rows = await cn.QueryAsync("EditAddExtras", p, commandType: CommandType.StoredProcedure);
            // Only the first row is mapped; extra rows are ignored and zero rows give null, which
            // is also what a failure returns.
            var first = rows.Cast<IDictionary<string, object>>().FirstOrDefault();
            return first is null ? null : Map(first);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "EditAddExtras failed for Id={Id}", id); return null; }
    }

    public async Task<long> Save(AddExtrasSaveRequest req)
    {
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ExtrasId", req.ExtrasId);
            // Null text fields are sent as empty strings, so the procedure never receives null for
            // names, scope values or descriptions.
            p.Add("@ExtrasName", req.ExtrasName ?? string.Empty);
            p.Add("@EnExtrasName", req.EnExtrasName ?? string.Empty);
            p.Add("@ArExtrasName", req.ArExtrasName ?? string.Empty);
            p.Add("@PropertyType", req.PropertyType);
            p.Add("@Airline", req.Airline ?? string.Empty);
            p.Add("@Airport", req.Airport ?? string.Empty);
            p.Add("@HotelCity", req.HotelCity ?? string.Empty);
            p.Add("@HotelName", req.HotelName ?? string.Empty);
            p.Add("@IsAirlineIncluded", req.IsAirlineIncluded);
            p.Add("@IsAirportIncluded", req.IsAirportIncluded);
            p.Add("@IsHotelcityIncluded", req.IsHotelcityIncluded);
            p.Add("@IsHotelnameIncluded", req.IsHotelnameIncluded);
            p.Add("@AllAirline", req.AllAirline);
            p.Add("@AllAirport", req.AllAirport);
            p.Add("@AllHotelCity", req.AllHotelCity);
            p.Add("@AllHotelName", req.AllHotelName);
            // A missing travel direction is sent as "Any".
            p.Add("@TravelDirection", req.TravelDirection ?? "Any");
            // The three prices are passed as given, with no rounding or range check here.
            p.Add("@ServiceCharge", req.ServiceCharge);
            p.Add("@PricePerAdult", req.PricePerAdult);
            p.Add("@PricePerChild", req.PricePerChild);
            p.Add("@Description", req.Description ?? string.Empty);
            p.Add("@DescriptionAr", req.DescriptionAr ?? string.Empty);
            p.Add("@IsPerPerson", req.IsPerPerson);
            // ExecuteScalarAsync reads the first column of the first result row; a null or absent
            // value becomes -1. For example, a procedure selecting 42 gives 42, and one selecting
            // nothing gives -1.
            return await cn.ExecuteScalarAsync<long?>("SaveAddExtras", p, commandType: CommandType.StoredProcedure) ?? -1;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SaveAddExtras failed for Id={Id}", req.ExtrasId); return -1; }
    }

    /// <summary>
    /// No id check is made here, so zero or negative ids still reach DeleteAddExtras; the result is
    /// the affected-row count, or 0 on failure.
    /// </summary>
    public async Task<int> Delete(long id)
    {
        try
        {
            using var cn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ExtrasId", id);
            return await cn.ExecuteAsync("DeleteAddExtras", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteAddExtras failed for Id={Id}", id); return 0; }
    }

    /// <summary>
    /// PropertyTypeText falls back to the TransactionType column when the first read yields null.
    /// The four Is...Included flags and IsActive pass true as GetBoolOr's fallback, while the
    /// All... flags and IsPerPerson use GetBool with no fallback argument.
    /// </summary>
    private static AddExtrasDTO Map(IDictionary<string, object> d) => new()
    {
        ExtrasId = RowAccess.GetLong(d, "ExtrasId"),
        ExtrasName = RowAccess.GetString(d, "ExtrasName"),
        EnExtrasName = RowAccess.GetString(d, "EnExtrasName"),
        ArExtrasName = RowAccess.GetString(d, "ArExtrasName"),
        PropertyType = RowAccess.GetInt(d, "PropertyType"),
        PropertyTypeText = RowAccess.GetString(d, "PropertyTypeText") ?? RowAccess.GetString(d, "TransactionType"),
        Airline = RowAccess.GetString(d, "Airline"),
        Airport = RowAccess.GetString(d, "Airport"),
        HotelCity = RowAccess.GetString(d, "HotelCity"),
        HotelName = RowAccess.GetString(d, "HotelName"),
        IsAirlineIncluded = RowAccess.GetBoolOr(d, "IsAirlineIncluded", true),
        IsAirportIncluded = RowAccess.GetBoolOr(d, "IsAirportIncluded", true),
        IsHotelcityIncluded = RowAccess.GetBoolOr(d, "IsHotelcityIncluded", true),
        IsHotelnameIncluded = RowAccess.GetBoolOr(d, "IsHotelnameIncluded", true),
        AllAirline = RowAccess.GetBool(d, "AllAirline"),
        AllAirport = RowAccess.GetBool(d, "AllAirport"),
        AllHotelCity = RowAccess.GetBool(d, "AllHotelCity"),
        AllHotelName = RowAccess.GetBool(d, "AllHotelName"),
        TravelDirection = RowAccess.GetString(d, "TravelDirection"),
        ServiceCharge = RowAccess.GetDecimal(d, "ServiceCharge"),
        PricePerAdult = RowAccess.GetDecimal(d, "PricePerAdult"),
        PricePerChild = RowAccess.GetDecimal(d, "PricePerChild"),
        Description = RowAccess.GetString(d, "Description"),
        DescriptionAr = RowAccess.GetString(d, "DescriptionAr"),
        IsPerPerson = RowAccess.GetBool(d, "IsPerPerson"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
    };
}
