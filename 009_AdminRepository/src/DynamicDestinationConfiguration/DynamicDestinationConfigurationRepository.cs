/*
 * Lists, saves and deletes destination records through stored procedures, opening a new connection
 * from the injected factory on every call and mapping dynamic result rows to DTOs by column name.
 * Save sends each link field twice: once as the raw pipe-separated text from the request, and once
 * as the comma-separated id list that ExtractIds derives from that text. All public methods log
 * and swallow exceptions, returning an empty list, null, 0 or false instead.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;
using Admin.Repository.Connection;

namespace Admin.Repository.DynamicDestinationConfiguration;

public class DynamicDestinationConfigurationRepository : IDynamicDestinationConfigurationRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<DynamicDestinationConfigurationRepository> _logger;
    public DynamicDestinationConfigurationRepository(IDbConnectionFactory cf, ILogger<DynamicDestinationConfigurationRepository> logger) { _cf = cf; _logger = logger; }

    public async Task<List<DynamicDestinationConfigurationDTO>> List(int id, string? cityNameFilter, bool onlyActive)
    {
        try
        {
            using var conn = _cf.Create();
            // A null city filter is sent as an empty string rather than a database null; id and
            // onlyActive pass straight through.
            var rows = await conn.QueryAsync("GetDynamicDestinationConfiguration", new
            {
                DynamicDestinationConfigurationId = id,
                FilterCityName = cityNameFilter ?? string.Empty,
                isOnlyActive = onlyActive
            }, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetDynamicDestinationConfiguration failed for Id={Id}", id); return new(); }
    }

    /// <summary>
    /// Passes no city filter and includes inactive rows, returning the first match or null; a
    /// failed query also yields null because List swallows the error.
    /// </summary>
    public async Task<DynamicDestinationConfigurationDTO?> GetById(int id)
        => (await List(id, null, false)).FirstOrDefault();

    public async Task<int> Save(DynamicDestinationConfigurationSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            // DisplayName joins city and country with " , ", so "Paris" and "France" give "Paris ,
            // France"; a blank city gives an empty string, and a null country leaves "Paris , ".
            // The scalar is the first column of the first returned row.
            var result = await conn.ExecuteScalarAsync<int?>("SaveDynamicDestinationConfiguration", new
            {
                DynamicDestinationConfigurationId = req.DynamicDestinationConfigurationId,
                CityName                          = req.CityName ?? string.Empty,
                CountryCode                       = req.CountryCode ?? string.Empty,
                CountryName                       = req.CountryName ?? string.Empty,
                DisplayName                       = (string.IsNullOrWhiteSpace(req.CityName) ? null : req.CityName + " , " + req.CountryName) ?? string.Empty,
                AirportCodes                      = ExtractIds(req.AirportCodesText),
                HotelCityIds                      = ExtractIds(req.HotelCityIdsText),
                ActivityCityIds                   = ExtractIds(req.ActivityCityIdsText),
                TransferCityIds                   = ExtractIds(req.TransferCityIdsText),
                TransferAirportIds                = ExtractIds(req.TransferAirportIdsText),
                Ranking                           = req.Ranking,
                AirportCodesText                  = req.AirportCodesText ?? string.Empty,
                HotelCityIdsText                  = req.HotelCityIdsText ?? string.Empty,
                ActivityCityIdsText               = req.ActivityCityIdsText ?? string.Empty,
                TransferCityIdsText               = req.TransferCityIdsText ?? string.Empty,
                TransferAirportIdsText            = req.TransferAirportIdsText ?? string.Empty
            }, commandType: CommandType.StoredProcedure);
            // 0 is returned both when the procedure yields no value and when an exception was
            // caught, so callers cannot tell these apart from the result.
            return result ?? 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SaveDynamicDestinationConfiguration failed"); return 0; }
    }

    public async Task<bool> Delete(long id, bool onlyDisable)
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.ExecuteAsync("DeleteDynamicDestinationConfiguration", new
            {
                DynamicDestinationConfigurationId = id,
                isOnlyDisable = onlyDisable
            }, commandType: CommandType.StoredProcedure);
            // True only when the procedure reports at least one affected row; onlyDisable is
            // forwarded unchanged as isOnlyDisable.
            return rows > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "DeleteDynamicDestinationConfiguration failed for Id={Id}", id); return false; }
    }

    // ---- Helpers ----
    /// <summary>
    /// Extracts the IDs from a pipe-separated "CODE:Name" text value.
    /// Example input: "DEL:Delhi Indira Gandhi Intl (DEL)|BLR:Kempegowda Intl (BLR)"
    /// Output: "DEL,BLR"
    /// Also handles plain comma-separated IDs (returned as-is).
    /// </summary>
    private static string ExtractIds(string? text)
    {
        // Null, empty or whitespace-only input gives an empty string, which Save then sends as the
        // id list.
        if (string.IsNullOrWhiteSpace(text)) return string.Empty;

        // RemoveEmptyEntries drops the empty segments that doubled or trailing pipes leave, so
        // "A:x||B:y|" yields two parts; segments made only of spaces are kept.
        var parts = text.Split('|', StringSplitOptions.RemoveEmptyEntries);
        var ids   = new List<string>(parts.Length);

        foreach (var part in parts)
        {
            var colonIdx = part.IndexOf(':');
            // Only the first colon splits a segment, and the part before it is kept untrimmed, so
            // "A:x|B" gives "A" and "B", which join to "A,B", while ":x" adds an empty id.
            ids.Add(colonIdx >= 0 ? part[..colonIdx] : part);
        }

        return string.Join(',', ids);
    }

    /// <summary>
    /// The id is read from DestinationId first, then from DynamicDestinationConfigurationId, and
    /// falls back to 0 when both come back null, so rows with either column name fill the same
    /// field.
    /// </summary>
    private static DynamicDestinationConfigurationDTO Map(IDictionary<string, object> d) => new()
    {
        DynamicDestinationConfigurationId = RowAccess.GetIntOrNull(d, "DestinationId") ?? RowAccess.GetIntOrNull(d, "DynamicDestinationConfigurationId") ?? default,
        CityName                          = RowAccess.GetString(d, "CityName"),
        CountryCode                       = RowAccess.GetString(d, "CountryCode"),
        CountryName                       = RowAccess.GetString(d, "CountryName"),
        DisplayName                       = RowAccess.GetString(d, "DisplayName"),
        AirportCodes                      = RowAccess.GetString(d, "AirportCodes"),
        HotelCityIds                      = RowAccess.GetString(d, "HotelCityIds"),
        ActivityCityIds                   = RowAccess.GetString(d, "ActivityCityIds"),
        TransferCityIds                   = RowAccess.GetString(d, "TransferCityIds"),
        TransferAirportIds                = RowAccess.GetString(d, "TransferAirportIds"),
        AirportCodesText                  = RowAccess.GetString(d, "AirportCodesText"),
        HotelCityIdsText                  = RowAccess.GetString(d, "HotelCityIdsText"),
        ActivityCityIdsText               = RowAccess.GetString(d, "ActivityCityIdsText"),
        TransferCityIdsText               = RowAccess.GetString(d, "TransferCityIdsText"),
        TransferAirportIdsText            = RowAccess.GetString(d, "TransferAirportIdsText"),
        Ranking                           = RowAccess.GetInt(d, "Ranking"),
        IsActive                          = RowAccess.GetBool(d, "IsActive"),
    };
}
