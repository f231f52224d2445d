/*
 * Lists, creates, updates and deletes hotel and flight share links, each call opening and
 * disposing its own connection from the factory. ListByTransactionType and Delete share one
 * procedure, GetAllHotelMarketingLinks: listing passes @Flag 0 with a transaction type, deleting
 * passes @Flag 1 with an id. Insert sends hotel and flight fields together and reads the new id
 * back as a scalar, while UpdateLink changes only check-in, check-out and link. Failures are
 * logged and return an empty list or zero.
 */
using System.Data;
using System.Data.Common;
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.MarketingLinks;

public class MarketingLinkRepository : IMarketingLinkRepository
{
    private readonly IDbConnectionFactory           _factory;
    private readonly ILogger<MarketingLinkRepository> _logger;

    public MarketingLinkRepository(IDbConnectionFactory cf, ILogger<MarketingLinkRepository> logger)
    {
        _factory = cf; _logger = logger;
    }

    public async Task<List<MarketingLinkDTO>> ListByTransactionType(int transactionTypeId)
    {
        try
        {
            using DbConnection conn = _factory.Create();
            var p = new DynamicParameters();
            // @ID is a null typed as Int64 because listing targets no single row; the explicit
            // DbType keeps the parameter typed even though its value is null.
            p.Add("@ID",               null, DbType.Int64);
            p.Add("@Flag",             0);
            p.Add("@TransactionTypeId", transactionTypeId);

            var rows = await conn.QueryAsync("GetAllHotelMarketingLinks", p,
                commandType: CommandType.StoredProcedure);

            return rows.Cast<IDictionary<string, object>>()
                       .Select(d => new MarketingLinkDTO
                       {
                           Id             = RowAccess.GetLong   (d, "ID"),
                           TransactionTypeId = transactionTypeId,

                           // Hotel fields
                           CountryName    = RowAccess.GetString (d, "CountryName"),
                           CountryCode    = RowAccess.GetString (d, "CountryCode"),
                           CityName       = RowAccess.GetString (d, "CityName"),
                           CityId         = RowAccess.GetLong   (d, "CityID"),
                           HotelName      = RowAccess.GetString (d, "HotelName"),
                           HotelId        = RowAccess.GetLongOrNull(d, "GalvazoHotelID"),
                           Checkin        = RowAccess.GetString (d, "Checkin"),
                           Checkout       = RowAccess.GetString (d, "Checkout"),

                           // Shared
                           ShareLink      = RowAccess.GetString (d, "ShareLink"),
                           EntityName     = RowAccess.GetString (d, "EntityName"),

                           // Flight fields
                           Location       = RowAccess.GetString (d, "Location"),
                           FromLocation   = RowAccess.GetString (d, "FromLocation"),
                           ToLocation     = RowAccess.GetString (d, "ToLocation"),
                           Airline        = RowAccess.GetString (d, "Airline"),
                           Bookingclass   = RowAccess.GetString (d, "Bookingclass"),
                       }).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetAllHotelMarketingLinks (list) failed"); return new(); }
    }

    public async Task<long> Insert(MarketingLinkSaveRequest req)
    {
        try
        {
            using DbConnection conn = _factory.Create();
            var p = new DynamicParameters();
            p.Add("@CountryName",       req.CountryName        ?? string.Empty);
            p.Add("@CountryCode",       req.CountryCode        ?? string.Empty);
            p.Add("@CityName",          req.CityName           ?? string.Empty);
            // A missing CityId is sent as 0 rather than null, while HotelId on the next line is
            // passed through unchanged.
            p.Add("@CityID",            req.CityId        ?? 0, DbType.Int64);
            p.Add("@HotelName",         req.HotelName          ?? string.Empty);
            p.Add("@GalvazoHotelID",        req.HotelId, DbType.Int64);
            p.Add("@Checkin",           req.Checkin            ?? string.Empty);
            p.Add("@Checkout",          req.Checkout           ?? string.Empty);
            p.Add("@Link",              req.ShareLink          ?? string.Empty);
            //Flights
            p.Add("@TransactionTypeId", req.TransactionTypeId);
            p.Add("@SearchType",        req.SearchType         ?? string.Empty);
            p.Add("@FromLocation",      req.FromLocation       ?? string.Empty);
            p.Add("@ToLocation",        req.ToLocation         ?? string.Empty);
            p.Add("@Airline",           req.Airline            ?? string.Empty);
            p.Add("@EntityName",        req.EntityName         ?? string.Empty);
            p.Add("@Location",          req.Location           ?? string.Empty);
            p.Add("@Bookingclass",      req.Bookingclass       ?? string.Empty);
            // @ID is a plain input set to 0; the new id comes from the scalar the procedure
            // returns, not from this parameter.
            p.Add("@ID",                0L);
            
            var result = await conn.ExecuteScalarAsync("InsertHotelMarketingDetails", p,
                commandType: CommandType.StoredProcedure);
            // A null scalar becomes 0, the same value a logged failure returns, so 0 means no id
            // was obtained; a returned decimal 42, for example, converts to 42L.
            return result is null ? 0L : Convert.ToInt64(result);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "InsertHotelMarketingDetails failed"); return 0; }
    }

    public async Task<int> UpdateLink(long id, string checkin, string checkout, string link)
    {
        // Non-positive ids return 0 without a call; only check-in, check-out and link are sent, so
        // no other column values are passed.
        if (id <= 0) return 0;
        try
        {
            using DbConnection conn = _factory.Create();
            var p = new DynamicParameters();
            p.Add("@Checkin",  checkin  ?? string.Empty);
            p.Add("@Checkout", checkout ?? string.Empty);
            p.Add("@Link",     link     ?? string.Empty);
            p.Add("@ID",       id);
            return await conn.ExecuteAsync("UpdateHotelMarketingDetails", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "UpdateHotelMarketingDetails failed for id={Id}", id); return 0; }
    }

    // Delete is via GetAllHotelMarketingLinks with Flag=1
    public async Task<int> Delete(long id)
    {
        // Non-positive ids return 0 without a call; the result is the affected-row count, so 0
        // also covers no match or a logged failure.
        if (id <= 0) return 0;
        try
        {
            using DbConnection conn = _factory.Create();
            var p = new DynamicParameters();
            // Unlike the listing call, @ID carries the id here and no @TransactionTypeId is sent.
            p.Add("@ID",   id);
            p.Add("@Flag", 1);
            return await conn.ExecuteAsync("GetAllHotelMarketingLinks", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetAllHotelMarketingLinks (delete) failed for id={Id}", id); return 0; }
    }
}
