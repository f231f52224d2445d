/*
 * Reads and writes promotional offers through three stored procedures, opening a new connection
 * from the factory on every call and disposing it when the call ends. Both reads go through the
 * same select procedure: an id of 0 asks for all offers, a positive id for one, and the
 * active-only flag narrows the list. Result rows are turned into DTOs by Map, keyed by column
 * name. Every public method catches all exceptions, logs a warning, and returns an empty list,
 * null, false or 0 instead of throwing.
 */
using System.Collections;
using System.Data;
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.IphoneOffers;

public class IphoneOfferRepository : IIphoneOfferRepository
{
    private readonly IDbConnectionFactory _factory;
    private readonly ILogger<IphoneOfferRepository> _logger;

    public IphoneOfferRepository(IDbConnectionFactory cf, ILogger<IphoneOfferRepository> logger)
    {
        _factory = cf;
        _logger = logger;
    }

    public async Task<List<MobileOfferDTO>> GetAll(bool onlyActive)
    {
        try
        {
            using var c = _factory.Create();
            var p = new DynamicParameters();
            // An id of 0 is how this call asks for every offer rather than a single one.
            p.Add("@idIphoneOffer", 0L, dbType: DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, dbType: DbType.Boolean);
            var rows = await c.QueryAsync("usp_SelectIphoneOffers",
                p, commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows are read as column-name dictionaries so Map can look up
            // columns by name.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectIphoneOffers failed");
            return new List<MobileOfferDTO>();
        }
    }

    public async Task<MobileOfferDTO?> GetById(long offerId)
    {
        // A zero or negative id returns null without touching the database, the same result as a
        // missing offer or a failed query.
        if (offerId <= 0) return null;
        try
        {
            using var c = _factory.Create();
            var p = new DynamicParameters();
            p.Add("@idIphoneOffer", offerId, dbType: DbType.Int64);
            // The active filter is turned off here so an inactive offer can still be fetched by
            // its id.
            p.Add("@isOnlyActive", false, dbType: DbType.Boolean);
            var rows = await c.QueryAsync("usp_SelectIphoneOffers",
                p, commandType: CommandType.StoredProcedure);
            // Takes the first mapped row, or null when the procedure returns none.
            return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectIphoneOffers (by id) failed for id={Id}", offerId);
            return null;
        }
    }

    public async Task<bool> Save(MobileOfferSaveRequest req)
    {
        try
        {
            using var c = _factory.Create();
            var p = new DynamicParameters();
            p.Add("@idIphoneOffer", req.OfferId, dbType: DbType.Int64);
            // Null text fields are sent as empty strings, and a null culture is sent as "en".
            p.Add("@offerName", req.OfferName ?? string.Empty, dbType: DbType.String);
            p.Add("@homeImageUrl", req.HomeImageUrl ?? string.Empty, dbType: DbType.String);
            p.Add("@isActive", req.IsActive, dbType: DbType.Boolean);
            p.Add("@NumberOfDays", req.NumberOfDays, dbType: DbType.Int32);
            p.Add("@PropertyType", req.PropertyType, dbType: DbType.Int32);
            p.Add("@Description", req.Description ?? string.Empty, dbType: DbType.String);
            p.Add("@Culture", req.Culture ?? "en", dbType: DbType.String);
            // The local server time is sent on every save, for updates as well as inserts.
            p.Add("@CreatedDate", DateTime.Now, dbType: DbType.DateTime);
            p.Add("@Url", req.Url ?? string.Empty, dbType: DbType.String);
            var rows = await c.ExecuteAsync("usp_InsertUpdateIphoneOffer",
                p, commandType: CommandType.StoredProcedure);
            // True for any affected-row count of zero or more, so a reported count of -1 gives
            // false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_InsertUpdateIphoneOffer failed for id={Id}", req.OfferId);
            return false;
        }
    }

    public async Task<int> Toggle(long offerId) => await DeleteOrDisable(offerId, isOnlyDisable: true);
    public async Task<int> Delete(long offerId) => await DeleteOrDisable(offerId, isOnlyDisable: false);

    /// <summary>
    /// Returns the affected-row count, so 0 is returned for no matching row, for an id of zero or
    /// less, and for a failure alike.
    /// </summary>
    private async Task<int> DeleteOrDisable(long offerId, bool isOnlyDisable)
    {
        if (offerId <= 0) return 0;
        try
        {
            using var c = _factory.Create();
            var p = new DynamicParameters();
            p.Add("@idIphoneOffer", offerId, dbType: DbType.Int64);
            p.Add("@isOnlyDisable", isOnlyDisable, dbType: DbType.Boolean);
            return await c.ExecuteAsync("usp_DeleteIphoneOffer",
                p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_DeleteIphoneOffer failed for id={Id}", offerId);
            return 0;
        }
    }

    /// <summary>
    /// IsActive is read with a fallback value of true.
    /// </summary>
    private static MobileOfferDTO Map(IDictionary<string, object> d) => new()
    {
        OfferId = RowAccess.GetLong(d, "idIphoneOffer"),
        OfferName = RowAccess.GetString(d, "OfferName"),
        HomeImageUrl = RowAccess.GetString(d, "homeImageUrl"),
        IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
        NumberOfDays = RowAccess.GetInt(d, "NumberOfDays"),
        PropertyType = RowAccess.GetInt(d, "PropertyType"),
        Description = RowAccess.GetString(d, "Description"),
        Culture = RowAccess.GetString(d, "Culture"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
        Url = RowAccess.GetString(d, "Url"),
    };
}
