/*
 * Reads and writes mobile offers through stored procedures, opening a fresh connection from the
 * injected factory for each call and disposing it when the call returns. GetAll and GetById share
 * one select procedure and the Map projection, Toggle and Delete share DeleteOrDisable, and Save
 * sends the whole request in one call. Every exception is logged as a warning and turned into an
 * empty list, null, false or 0, so callers cannot tell a failure from an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.AndroidOffers;

public class AndroidOfferRepository : IAndroidOfferRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<AndroidOfferRepository> _logger;

    public AndroidOfferRepository(IDbConnectionFactory cf, ILogger<AndroidOfferRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<MobileOfferDTO>> GetAll(bool onlyActive)
    {
        try
        {
            using var c = _cf.Create();
            // Lists always send 0 as the id; only isOnlyActive varies between the two list modes.
            var rows = await c.QueryAsync("usp_SelectAndroidOffers",
                new DynamicParameters(new { idAndroidOffer = 0L, isOnlyActive = onlyActive }),
                commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows implement IDictionary<string, object>, which lets Map read
            // each column by name.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectAndroidOffers failed");
            return new List<MobileOfferDTO>();
        }
    }

    public async Task<MobileOfferDTO?> GetById(long offerId)
    {
        if (offerId <= 0) return null;
        try
        {
            using var c = _cf.Create();
            // isOnlyActive is fixed to false, so an inactive offer is still found by its id; only
            // the first mapped row is kept.
            var rows = await c.QueryAsync("usp_SelectAndroidOffers",
                new DynamicParameters(new { idAndroidOffer = offerId, isOnlyActive = false }),
                commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectAndroidOffers (by id) failed for id={Id}", offerId);
            return null;
        }
    }

    public async Task<bool> Save(MobileOfferSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            // Null text fields become empty strings and a null Culture becomes "en"; CreatedDate
            // is stamped with local server time on every save, whatever OfferId holds.
            var p = new DynamicParameters(new
            {
                idAndroidOffer = req.OfferId,
                offerName = req.OfferName ?? string.Empty,
                homeImageUrl = req.HomeImageUrl ?? string.Empty,
                isActive = req.IsActive,
                NumberOfDays = req.NumberOfDays,
                PropertyType = req.PropertyType,
                Description = req.Description ?? string.Empty,
                Culture = req.Culture ?? "en",
                CreatedDate = DateTime.Now,
                Url = req.Url ?? string.Empty
            });
            var rows = await c.ExecuteAsync("usp_InsertUpdateAndroidOffer", p,
                commandType: CommandType.StoredProcedure);
            // Any non-negative count, including 0, counts as success; only the -1 that ADO.NET
            // reports when row counts are suppressed gives false without an exception.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_InsertUpdateAndroidOffer failed for id={Id}", req.OfferId);
            return false;
        }
    }

    public async Task<int> Toggle(long offerId)
    {
        // Passes isOnlyDisable as true; this method and Delete differ only in that flag.
        return await DeleteOrDisable(offerId, isOnlyDisable: true);
    }

    public async Task<int> Delete(long offerId) => await DeleteOrDisable(offerId, isOnlyDisable: false);

    private async Task<int> DeleteOrDisable(long offerId, bool isOnlyDisable)
    {
        // Non-positive ids return 0 before any database call, which is the same value a caught
        // exception gives.
        if (offerId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            return await c.ExecuteAsync("usp_DeleteAndroidOffer",
                new DynamicParameters(new { idAndroidOffer = offerId, isOnlyDisable = isOnlyDisable }),
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_DeleteAndroidOffer failed for id={Id}", offerId);
            return 0;
        }
    }

    /// <summary>
    /// IsActive uses GetBoolOr with true as its fallback argument, while the other columns use the
    /// plain getters; the column keys mix casing and must match what the procedure returns.
    /// </summary>
    private static MobileOfferDTO Map(IDictionary<string, object> d) => new()
    {
        OfferId = RowAccess.GetLong(d, "idAndroidOffer"),
        OfferName = RowAccess.GetString(d, "OfferName"),
        HomeImageUrl = RowAccess.GetString(d, "homeImageUrl"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        NumberOfDays = RowAccess.GetInt(d, "NumberOfDays"),
        PropertyType = RowAccess.GetInt(d, "PropertyType"),
        Description = RowAccess.GetString(d, "Description"),
        Culture = RowAccess.GetString(d, "Culture"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
        Url = RowAccess.GetString(d, "Url")
    };
}
