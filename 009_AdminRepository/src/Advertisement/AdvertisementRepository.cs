/*
 * Reads, saves and deletes advertisements through stored procedures, opening one connection per
 * call from the injected factory. GetAll and GetById both project rows through the shared Map,
 * reading each Dapper row as a name-keyed dictionary. Save returns the scalar the insert procedure
 * yields as a long, while Delete returns the affected-row count. GetById and Delete reject
 * non-positive ids before touching the database.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.Advertisement;

/// <summary>
/// Advertisement data access. Any failure returns an empty/safe result so the
/// page can render a friendly empty state instead of failing.
/// </summary>
public class AdvertisementRepository : IAdvertisementRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<AdvertisementRepository> _logger;

    public AdvertisementRepository(IDbConnectionFactory cf, ILogger<AdvertisementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<AdvertisementDTO>> GetAll()
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("SelectAdvertisement", null,
                commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAdvertisement failed");
            return new List<AdvertisementDTO>();
        }
    }

    public async Task<AdvertisementDTO?> GetById(int adId)
    {
        if (adId <= 0) return null;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // The id goes in as an int, so Dapper infers the parameter type, and only the first
            // mapped row is returned.
            p.Add("@AdId", adId);
            var rows = await c.QueryAsync("SelectAdvertisementById", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAdvertisementById failed for id={Id}", adId);
            return null;
        }
    }

    public async Task<long> Save(AdvertisementSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            // Null title and image URL become empty strings, and a missing start or end date
            // becomes the current local time, so an ad saved without dates starts and ends at the
            // moment of saving.
            var p = new DynamicParameters();
            p.Add("@AdvertiseTitle", req.AdvertiseTitle ?? string.Empty);
            p.Add("@AdvertiseImageUrl", req.AdvertiseImageUrl ?? string.Empty);
            p.Add("@TransactionTypeId", req.TransactionTypeId);
            p.Add("@IsitineraryPageImg", req.IsitineraryPageImg);
            p.Add("@IsResultPageImg", req.IsResultPageImg);
            p.Add("@OfferStartDate", req.OfferStartDate ?? DateTime.Now);
            p.Add("@OfferEndDate", req.OfferEndDate ?? DateTime.Now);
            p.Add("@AdId", req.AdId);
            p.Add("@MultipleImageSaving", req.MultipleImageSaving);
            var newId = await c.ExecuteScalarAsync("InsertAdvertisement", p,
                commandType: CommandType.StoredProcedure);
            // ExecuteScalarAsync returns the first column of the first row; null maps to 0 and any
            // other value is converted, so a numeric 42 becomes 42L. A result of 0 also means a
            // caught failure.
            return newId is null ? 0L : Convert.ToInt64(newId);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertAdvertisement failed");
            return 0L;
        }
    }

    public async Task<int> Delete(int adId)
    {
        if (adId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            // Unlike GetById, this method declares the int id as DbType.Int64 for the procedure.
            p.Add("@AdId", adId, DbType.Int64);
            return await c.ExecuteAsync("DeleteAdvertisement", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteAdvertisement failed for id={Id}", adId);
            return 0;
        }
    }

    /// <summary>
    /// PropertyType is read as a string here, and both image flags use GetBool with no fallback
    /// argument, unlike the offer mapping's GetBoolOr.
    /// </summary>
    private static AdvertisementDTO Map(IDictionary<string, object> d) => new()
    {
        AdId = RowAccess.GetLong(d, "AdId"),
        AdvertiseTitle = RowAccess.GetString(d, "AdvertiseTitle"),
        AdvertiseImageUrl = RowAccess.GetString(d, "AdvertiseImageUrl"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId"),
        IsitineraryPageImg = RowAccess.GetBool(d, "IsitineraryPageImg"),
        IsResultPageImg = RowAccess.GetBool(d, "IsResultPageImg"),
        OfferStartDate = RowAccess.GetDateTime(d, "OfferStartDate"),
        OfferEndDate = RowAccess.GetDateTime(d, "OfferEndDate"),
        PropertyType = RowAccess.GetString(d, "PropertyType")
    };
}
