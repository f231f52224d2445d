/*
 * Wraps the featured hotel deal stored procedures in async methods. Each method creates its own
 * connection from the injected factory, builds Dapper parameters and runs one procedure. Reads
 * turn dynamic rows into DTOs through Map, and GetById reuses GetAll with a single deal id. Every
 * database call catches any exception, logs a warning and returns an empty list, null, false or 0,
 * so callers never receive a thrown database error. The factory and logger are the only state
 * shared between calls.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FeaturedHotelDeals;

/// <summary>
/// <see cref="IFeaturedHotelDealRepository"/> implementation. Covers all the
/// FeaturedHotelDeals procedure calls: read (GetHotelDeals, GetAllFeaturedDealsRegionList),
/// the duplicate-city check (ChkHotelCity), save (InsertHotelDeals), and
/// delete/toggle (DeleteFeaturedHotelDeals with @flag 0/1).
/// </summary>
public class FeaturedHotelDealRepository : IFeaturedHotelDealRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<FeaturedHotelDealRepository> _logger;

    public FeaturedHotelDealRepository(IDbConnectionFactory cf,
        ILogger<FeaturedHotelDealRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<FeaturedHotelDealDTO>> GetAll(
        long dealId, string regionFilter, string iataBranchListCsv)
    {
        try
        {
            // Each call gets its own connection from the factory. The using declaration disposes
            // it when the method exits, including on the exception path.
            using var db = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            // Blank or whitespace filters are sent as the string "0" instead of null or empty;
            // GetById passes "0" for the region directly.
            p.Add("@RegionFilter", string.IsNullOrWhiteSpace(regionFilter) ? "0" : regionFilter, DbType.String);
            p.Add("@IataBranchList", string.IsNullOrWhiteSpace(iataBranchListCsv) ? "0" : iataBranchListCsv, DbType.String);
            var rows = await db.QueryAsync("GetHotelDeals", p, commandType: CommandType.StoredProcedure);
            // The untyped QueryAsync yields Dapper's dynamic rows. These are cast to column-name
            // dictionaries so Map can read each column by name.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetHotelDeals failed (DealID={DealID})", dealId);
            // A failed query gives an empty list, so callers cannot tell an error from a search
            // that matched no deals.
            return new List<FeaturedHotelDealDTO>();
        }
    }

    public async Task<FeaturedHotelDealDTO?> GetById(long dealId, string iataBranchListCsv)
    {
        // Non-positive ids return null without touching the database.
        if (dealId <= 0) return null;
        var rows = await GetAll(dealId, "0", iataBranchListCsv);
        // This is null both when no row matched and when GetAll caught and logged an error.
        return rows.FirstOrDefault();
    }

    public async Task<List<FeaturedDealsRegionOption>> GetRegions(int transactionType)
    {
        try
        {
            using var db = _cf.Create();
            var p = new DynamicParameters();
            // The int transaction type is sent as DbType.Int64.
            p.Add("@TransactionType", transactionType, DbType.Int64);
            var rows = await db.QueryAsync<FeaturedDealsRegionOption>(
                "GetAllFeaturedDealsRegionList", p, commandType: CommandType.StoredProcedure);
            return rows.ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetAllFeaturedDealsRegionList failed");
            return new List<FeaturedDealsRegionOption>();
        }
    }

    public async Task<bool> ExistsForScope(FeaturedHotelDealSaveRequest req)
    {
        try
        {
            using var db = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@City", req.City, DbType.String);
            p.Add("@Region", req.Region, DbType.String);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@DealId", req.DealID, DbType.Int64);
            var rows = await db.QueryAsync("ChkHotelCity", p, commandType: CommandType.StoredProcedure);
            // Any returned row counts as a match, whatever its content.
            return rows.Count() > 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "ChkHotelCity failed");
            // On error the check reports no match, so a caller that saves after a false result
            // goes ahead with the save.
            return false;
        }
    }

    public async Task<bool> Save(FeaturedHotelDealSaveRequest req)
    {
        try
        {
            using var db = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", req.DealID, DbType.Int64);
            p.Add("@City", req.City, DbType.String);
            p.Add("@CheckIn", req.Checkin, DbType.Byte);
            p.Add("@CheckOut", req.CheckOut, DbType.Byte);
            p.Add("@ImageUrl", req.ImageUrl ?? string.Empty, DbType.String);
            // Every save sends IsActive as true, regardless of the request.
            p.Add("@IsActive", true, DbType.Boolean);
            // The request's SubDomineID is written to the CountryRedirection parameter; Map reads
            // the value back from either column.
            p.Add("@CountryRedirection", req.SubDomineID, DbType.Int32);
            // A blank or whitespace region is saved as "FeaturedHotelDeals".
            p.Add("@Region", string.IsNullOrWhiteSpace(req.Region) ? "FeaturedHotelDeals" : req.Region, DbType.String);
            p.Add("@SearchStarRating", req.SearchStarRating ?? string.Empty, DbType.String);
            p.Add("@CityArabic", req.CityArabic ?? string.Empty, DbType.String);
            p.Add("@HotelName", req.PreferedHotelName ?? string.Empty, DbType.String);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@Priority", req.Priority, DbType.Int32);

            var affected = await db.ExecuteAsync("InsertHotelDeals", p, commandType: CommandType.StoredProcedure);
            // ExecuteAsync returns the affected row count. Any count of zero or more is reported
            // as success, and only a negative count gives false.
            return affected >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertHotelDeals failed for DealID={DealID}", req.DealID);
            return false;
        }
    }

    /// <summary>DeleteFeaturedHotelDeals(@DealID, @flag=1) — full delete.</summary>
    public async Task<int> Delete(long dealId)
    {
        // Non-positive ids return 0 without a database call. A failure also returns 0, so the
        // result cannot separate no affected rows from an error.
        if (dealId <= 0) return 0;
        try
        {
            using var db = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            p.Add("@flag", 1, DbType.Int32);
            // Returns the row count the procedure reports as affected.
            return await db.ExecuteAsync("DeleteFeaturedHotelDeals", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFeaturedHotelDeals (delete) failed for DealID={DealID}", dealId);
            return 0;
        }
    }

    /// <summary>DeleteFeaturedHotelDeals(@DealID, @flag=0) — toggles/activates.</summary>
    public async Task<int> Toggle(long dealId)
    {
        if (dealId <= 0) return 0;
        try
        {
            using var db = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            // Uses the same procedure and id parameter as Delete; only @flag differs.
            p.Add("@flag", 0, DbType.Int32);
            return await db.ExecuteAsync("DeleteFeaturedHotelDeals", p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFeaturedHotelDeals (toggle) failed for DealID={DealID}", dealId);
            return 0;
        }
    }

    /// <summary>
    /// Builds one DTO from a row by column name. PreferedHotelName falls back to the HotelName
    /// column when its own read gives null. SubDomineID falls back to CountryRedirection when it
    /// reads 0; for example, SubDomineID 0 and CountryRedirection 3 give 3. Checkin and CheckOut
    /// are read back as ints, although Save sends them as bytes.
    /// </summary>
    private static FeaturedHotelDealDTO Map(IDictionary<string, object> d) => new()
    {
        DealID = RowAccess.GetLong(d, "DealID"),
        City = RowAccess.GetString(d, "City"),
        CityArabic = RowAccess.GetString(d, "CityArabic"),
        Checkin = RowAccess.GetInt(d, "CheckIn"),
        CheckOut = RowAccess.GetInt(d, "CheckOut"),
        Region = RowAccess.GetString(d, "Region"),
        ImageUrl = RowAccess.GetString(d, "ImageUrl"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        Priority = RowAccess.GetInt(d, "Priority"),
        SearchStarRating = RowAccess.GetString(d, "SearchStarRating"),
        StarRating = RowAccess.GetString(d, "StarRating"),
        HotelName = RowAccess.GetString(d, "HotelName"),
        PreferedHotelName = RowAccess.GetString(d, "PreferedHotelName") ?? RowAccess.GetString(d, "HotelName"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        BranchName = RowAccess.GetString(d, "BranchName"),
        SalesChanel = RowAccess.GetString(d, "SalesChanel"),
        SubDomineID = RowAccess.GetInt(d, "SubDomineID") != 0
            ? RowAccess.GetInt(d, "SubDomineID")
            : RowAccess.GetInt(d, "CountryRedirection"),
        Price = RowAccess.GetDouble(d, "Price"),
    };
}
