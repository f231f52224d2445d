/*
 * Manages airport records. Saves and deletes call stored procedures directly, while every read
 * goes through LoadAll, which fetches all airports and maps each row with Map. ListPaged and
 * GetById then filter that full list in memory. Save trims the request and fills defaults before
 * calling one procedure for both insert and update. Reads fall back to an empty list or null, and
 * writes return -1 on failure.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.AirportManagement;

/// <summary>
/// Airport CRUD. The list loads all airports through a stored procedure and applies the
/// code-prefix search and paging in memory.
/// </summary>
public class AirportManagementRepository : IAirportManagementRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<AirportManagementRepository> _logger;

    public AirportManagementRepository(IDbConnectionFactory cf, ILogger<AirportManagementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<(List<AirportItemDTO> Items, int Total)> ListPaged(string? codePrefix, int page, int pageSize)
    {
        var all = await LoadAll();
        var q = (all ?? new List<AirportItemDTO>()).AsEnumerable();
        // A null or blank prefix disables the filter. Otherwise an airport matches when its code
        // starts with the prefix, ignoring case, so "ab" matches "ABC".
        var prefix = (codePrefix ?? string.Empty).Trim();
        if (prefix.Length > 0)
            q = q.Where(a => (a.Code ?? string.Empty).StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
        var filtered = q.ToList();
        // Out-of-range paging is corrected rather than rejected: a page below 1 becomes 1, and a
        // size below 1 or above 200 becomes 25. For example, 60 matches with page 3 and size 25
        // skip 50 and return 10 items.
        var p = page < 1 ? 1 : page;
        var size = pageSize is < 1 or > 200 ? 25 : pageSize;
        var items = filtered.Skip((p - 1) * size).Take(size).ToList();
        // Total is the filtered count before paging, so the caller can work out the number of
        // pages.
        return (items, filtered.Count);
    }

    public async Task<AirportItemDTO?> GetById(long id)
    {
        // Non-positive ids return null without touching the database. Otherwise the whole list is
        // loaded and searched, and a load failure also yields null.
        if (id <= 0) return null;
        var all = await LoadAll();
        return all.FirstOrDefault(a => a.ID == id);
    }

    /// <summary>
    /// Saves through the UpdateAirport procedure: flag 'edit' for an existing Id, empty flag for a new one.
    /// Returns the affected rows, or -1 on failure.
    /// </summary>
    public async Task<int> Save(AirportSaveRequest req, string? updatedBy)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // When OriginalCode is blank, @Code and @AirportCode below carry the same trimmed
            // code. Otherwise @Code gets the trimmed original and @AirportCode the new code.
            var code = (req.Code ?? string.Empty).Trim();
            var originalCode = string.IsNullOrWhiteSpace(req.OriginalCode) ? code : req.OriginalCode.Trim();
            var english = (req.Name ?? string.Empty).Trim();
            // A blank Arabic name falls back to the English name, and a blank offset falls back to
            // "0".
            var arabic = string.IsNullOrWhiteSpace(req.AirportArabic) ? english : req.AirportArabic.Trim();
            var offset = string.IsNullOrWhiteSpace(req.Offset) ? "0" : req.Offset.Trim();
            var flag = req.ID == 0 ? string.Empty : "edit";

            p.Add("@Code", originalCode);
            p.Add("@AirportCode", code);
            p.Add("@Name", english);
            p.Add("@ArabicName", arabic);
            p.Add("@Flag", flag);
            p.Add("@ID", req.ID);
            // The timestamp is taken in UTC by the application, not supplied by the request.
            p.Add("@LastUpdatedDate", DateTime.UtcNow);
            p.Add("@LastUpdatedBy", string.IsNullOrWhiteSpace(updatedBy) ? "admin" : updatedBy);
            p.Add("@Offset", offset);
            p.Add("@CountryCode", req.CountryCode ?? string.Empty);
            p.Add("@City", req.City ?? string.Empty);
            p.Add("@ArabicCity", req.ArabicCity ?? string.Empty);
            // @CountryName is filled from ArabicCountryName, the same DTO field that Map fills
            // from either of two columns.
            p.Add("@CountryName", req.ArabicCountryName ?? string.Empty);
            p.Add("@Ranking", req.Ranking);
            p.Add("@IsAllAirport", req.IsAllAirport);

            return await conn.ExecuteAsync("UpdateAirport", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateAirport (save) failed for Code={Code} Id={Id}", req.Code, req.ID);
            // Returning -1 separates a failure from a successful call that affected no rows.
            return -1;
        }
    }

    public async Task<int> Delete(long id)
    {
        // Non-positive ids return 0 without a database call, while a caught failure returns -1.
        if (id <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            return await conn.ExecuteAsync("deleteAirport", new { ID = id }, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "deleteAirport failed for Id={Id}", id);
            return -1;
        }
    }

    private async Task<List<AirportItemDTO>> LoadAll()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = await conn.QueryAsync("SelectAllAirportArabicDetails",
                commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAllAirportArabicDetails failed");
            // On failure, ListPaged reports zero airports and GetById returns null, and only the
            // log shows the error.
            return new List<AirportItemDTO>();
        }
    }

    /// <summary>
    /// Several fields try one column and fall back to another when the first lookup gives null. For
    /// example, Name prefers AirportEnglish over Name.
    /// </summary>
    private static AirportItemDTO Map(IDictionary<string, object?> d) => new()
    {
        ID = RowAccess.GetLong(d, "ID"),
        Code = RowAccess.GetString(d, "Code"),
        Name = RowAccess.GetString(d, "AirportEnglish") ?? RowAccess.GetString(d, "Name"),
        AirportArabic = RowAccess.GetString(d, "AirportArabic") ?? RowAccess.GetString(d, "ArabicName"),
        City = RowAccess.GetString(d, "City"),
        ArabicCity = RowAccess.GetString(d, "ArabicCity"),
        CountryCode = RowAccess.GetString(d, "CountryCode"),
        ArabicCountryName = RowAccess.GetString(d, "ArabicCountryName") ?? RowAccess.GetString(d, "CountryName"),
        Offset = RowAccess.GetString(d, "Offset"),
        Ranking = RowAccess.GetLong(d, "Ranking"),
        IsAllAirport = RowAccess.GetBool(d, "IsAllAirport"),
        LastUpdatedDate = RowAccess.GetDateTime(d, "LastUpdatedDate"),
        LastUpdatedBy = RowAccess.GetString(d, "LastUpdatedBy")
    };
}
