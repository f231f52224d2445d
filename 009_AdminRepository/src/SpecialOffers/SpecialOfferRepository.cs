/*
 * Reads offers through one private Query helper, which always includes inactive offers and sends a
 * wide date window, so GetAll and GetById differ only in the id and home-offer flag they pass.
 * Save sends every request field to a single insert-or-update procedure. It replaces null strings
 * with empty ones and defaults the culture to "en". Toggle and Delete share DeleteOrDisable, which
 * passes a flag to the same procedure. Every operation opens and disposes its own connection, and
 * exceptions are logged and turned into an empty list, null, false or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SpecialOffers;

/// <summary>
/// Special offers are read and manipulated via stored procedures.
/// </summary>
public class SpecialOfferRepository : ISpecialOfferRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SpecialOfferRepository> _logger;

    public SpecialOfferRepository(IDbConnectionFactory cf, ILogger<SpecialOfferRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// All offers for admin, active or not.
    /// Returned flat — caller projects to a view.
    /// </summary>
    public async Task<List<SpecialOfferDTO>> GetAll(bool isHomeOffer)
    {
        // Query passes a date range of ±10 years from today and isOnlyActive=false.
        return await Query(offerId: 0, isHomeOffer: isHomeOffer);
    }

    public async Task<SpecialOfferDTO?> GetById(long offerId)
    {
        // A non-positive id returns null without a query. A failed query also ends in null,
        // because FirstOrDefault over the empty fallback list has no item.
        if (offerId <= 0) return null;
        // GetById always sends @IsHomeoffer=false, and it keeps only the first matching row.
        return (await Query(offerId, false)).FirstOrDefault();
    }

    private async Task<List<SpecialOfferDTO>> Query(long offerId, bool isHomeOffer)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@idSpecialOffer", offerId, DbType.Int64);
            p.Add("@isOnlyActive", false, DbType.Boolean);
            // The window uses local time from DateTime.Now and is recomputed on every call, so its
            // bounds move with the clock.
            p.Add("@validFrom", DateTime.Now.AddYears(-10), DbType.DateTime);
            p.Add("@validTo", DateTime.Now.AddYears(10), DbType.DateTime);
            p.Add("@IsHomeoffer", isHomeOffer, DbType.Boolean);

            using var grid = await conn.QueryMultipleAsync(
                "usp_SelectSpecialOffers", p, commandType: CommandType.StoredProcedure);
            // Only the first result set is read; any further sets the procedure returns are
            // discarded when the grid is disposed.
            var rows = await grid.ReadAsync();
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectSpecialOffers failed");
            return new List<SpecialOfferDTO>();
        }
    }

    public async Task<bool> Save(SpecialOfferSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@idSpecialOffer", req.OfferId, DbType.Int64);
            p.Add("@offerName", req.OfferName ?? string.Empty, DbType.String);
            p.Add("@offerDescription", req.OfferDescription ?? string.Empty, DbType.String);
            p.Add("@homeImageUrl", req.HomeImageUrl ?? string.Empty, DbType.String);
            p.Add("@isActive", req.IsActive, DbType.Boolean);
            p.Add("@offerNameArabic", req.OfferNameArabic ?? string.Empty, DbType.String);
            p.Add("@Specialoffer", req.SpecialOffer, DbType.Boolean);
            // A null, empty or whitespace culture becomes "en", and any other value is trimmed, so
            // " ar " is sent as "ar".
            p.Add("@Culture", string.IsNullOrWhiteSpace(req.Culture) ? "en" : req.Culture.Trim(), DbType.String);
            p.Add("@InclusionNExclusion", req.InclusionNExclusion ?? string.Empty, DbType.String);
            p.Add("@InclusionNExclusionArabic", req.InclusionNExclusionArabic ?? string.Empty, DbType.String);
            p.Add("@AppImageUrl", req.AppImageUrl ?? string.Empty, DbType.String);
            p.Add("@IsHomeOffer", req.IsHomeOffer, DbType.Boolean);
            p.Add("@offerDescriptionArabic", req.OfferDescriptionArabic ?? string.Empty, DbType.String);

            var rows = await conn.ExecuteAsync(
                "usp_InsertUpdateSpecialOffer", p, commandType: CommandType.StoredProcedure);
            // Any non-negative count counts as success, including 0 rows touched. A negative
            // count, which ADO.NET reports when no row count comes back, yields false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_InsertUpdateSpecialOffer failed for id={Id}", req.OfferId);
            return false;
        }
    }

    /// <summary>
    /// Calls usp_DeleteSpecialOffer with @isOnlyDisable=1 — the "toggle" path.
    /// </summary>
    public async Task<int> Toggle(long offerId) => await DeleteOrDisable(offerId, isOnlyDisable: true);

    /// <summary>Delete via the same SP (isOnlyDisable=0). Returns the affected row count.</summary>
    public async Task<int> Delete(long offerId) => await DeleteOrDisable(offerId, isOnlyDisable: false);

    private async Task<int> DeleteOrDisable(long offerId, bool isOnlyDisable)
    {
        // A non-positive id returns 0 without opening a connection. That is the same value as a
        // failure or a call that matched no row.
        if (offerId <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@idSpecialOffer", offerId, DbType.Int64);
            // Toggle passes true and Delete passes false. Which action each value triggers is
            // decided inside usp_DeleteSpecialOffer.
            p.Add("@isOnlyDisable", isOnlyDisable, DbType.Boolean);

            return await conn.ExecuteAsync(
                "usp_DeleteSpecialOffer", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_DeleteSpecialOffer failed for id={Id}", offerId);
            return 0;
        }
    }

    private static SpecialOfferDTO Map(IDictionary<string, object?> d) => new()
    {
        OfferId = RowAccess.GetLong(d, "idSpecialOffer"),
        OfferName = RowAccess.GetString(d, "offerName"),
        OfferNameArabic = RowAccess.GetString(d, "offerNameArabic"),
        OfferDescription = RowAccess.GetString(d, "offerDescription"),
        OfferDescriptionArabic = RowAccess.GetString(d, "offerDescriptionArabic"),
        HomeImageUrl = RowAccess.GetString(d, "homeImageUrl"),
        AppImageUrl = RowAccess.GetString(d, "AppImageUrl"),
        IsActive = RowAccess.GetBoolOr(d, "isActive", true),
        SpecialOffer = RowAccess.GetBoolOr(d, "Specialoffer", false),
        Culture = RowAccess.GetString(d, "culture"),
        InclusionNExclusion = RowAccess.GetString(d, "InclusionNExclusion"),
        InclusionNExclusionArabic = RowAccess.GetString(d, "InclusionNExclusionArabic"),
    };
}
