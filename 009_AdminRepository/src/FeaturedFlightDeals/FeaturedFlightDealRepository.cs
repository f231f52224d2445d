/*
 * Reads and writes featured flight deals through SQL Server stored procedures. Each call opens a
 * fresh connection from the injected factory and disposes it when the call ends. Deal reads come
 * back as Dapper dynamic rows that Map turns into DTOs, while region options use Dapper's typed
 * mapping. Save does not check for an existing matching deal itself, so ExistsForScope is the call
 * that answers that for the same request. Every method catches all exceptions, logs a warning and
 * returns an empty list, false, null or 0, so callers cannot tell a failure from an empty result.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FeaturedFlightDeals;

/// <summary>
/// Featured flight deal reads, checks and writes.
///
/// GetAll         -> EXEC GetFlightDeals @DealID, @RegionFilter, @IataBranchList
/// GetRegions     -> EXEC GetAllFeaturedDealsRegionList @TransactionType (region dropdown)
/// ExistsForScope -> EXEC ChkFlightCity @Source, @Destination, @SearchType, @Iscms, @Region, @Onward, @Backward, @IATABranchId, @DealId
/// Save           -> EXEC InsertFlightDeals @DealID, @Source, @Destination, @SearchType, @Onward, @Backward, @ImageUrl,
///                   @IsActive, @Region, @CountryRedirectionID, @Airline, @Iscms, @IsPreferredAirline, @UpdatedDate,
///                   @SourceArabic, @DestinationArabic, @IATABranchId, @Priority, @SalesGroup, @SalesChanel
/// Delete/Toggle  -> EXEC DeleteFeaturedFlightDeals @DealID, @flag   (1 = delete, 0 = toggle)
/// </summary>
public class FeaturedFlightDealRepository : IFeaturedFlightDealRepository
{
    /// <summary>
    /// Connection factory; every method asks it for a new connection rather than sharing one, so
    /// calls on one instance hold no shared open state.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<FeaturedFlightDealRepository> _logger;

    public FeaturedFlightDealRepository(IDbConnectionFactory cf, ILogger<FeaturedFlightDealRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Returns every row GetFlightDeals yields for the deal id and filters, or an empty list on any
    /// error. Blank or whitespace filters are sent as the string "0" instead of empty text, so a
    /// regionFilter of "  " and a null iataBranchListCsv both reach the procedure as "0".
    /// </summary>
    public async Task<List<FeaturedFlightDealDTO>> GetAll(long dealId, string regionFilter, string iataBranchListCsv)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            p.Add("@RegionFilter", string.IsNullOrWhiteSpace(regionFilter) ? "0" : regionFilter, DbType.String);
            p.Add("@IataBranchList", string.IsNullOrWhiteSpace(iataBranchListCsv) ? "0" : iataBranchListCsv, DbType.String);
            var rows = await c.QueryAsync("GetFlightDeals", p, commandType: CommandType.StoredProcedure);
            // Dapper's untyped QueryAsync yields rows that implement IDictionary<string, object>,
            // which lets Map read columns by name.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetFlightDeals failed (DealID={DealID})", dealId);
            return new();
        }
    }

    /// <summary>
    /// Ids of zero or below return null without touching the database. Otherwise it reuses GetAll
    /// with region "0" and keeps the first row, so null also comes back when the deal is not
    /// returned for the given branch list or the query fails.
    /// </summary>
    public async Task<FeaturedFlightDealDTO?> GetById(long dealId, string iataBranchListCsv)
    {
        if (dealId <= 0) return null;
        var all = await GetAll(dealId, regionFilter: "0", iataBranchListCsv: iataBranchListCsv);
        return all.FirstOrDefault();
    }

    public async Task<List<FeaturedDealsRegionOption>> GetRegions(int transactionType)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionType", transactionType, DbType.Int64);
            // Typed query: result columns are matched to FeaturedDealsRegionOption properties by
            // name, and unmatched columns are ignored.
            return (await c.QueryAsync<FeaturedDealsRegionOption>(
                "GetAllFeaturedDealsRegionList", p, commandType: CommandType.StoredProcedure)).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetAllFeaturedDealsRegionList failed");
            return new List<FeaturedDealsRegionOption>();
        }
    }

    /// <summary>
    /// Returns true when ChkFlightCity returns at least one row for the request's route, dates,
    /// region, branch and deal id. A thrown error is logged and reported as false, the same answer
    /// as no match.
    /// </summary>
    public async Task<bool> ExistsForScope(FeaturedFlightDealSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Source", req.Source, DbType.String);
            p.Add("@Destination", req.Destination, DbType.String);
            p.Add("@SearchType", req.SearchType, DbType.String);
            p.Add("@Iscms", req.Iscms, DbType.Boolean);
            p.Add("@Region", req.Region, DbType.String);
            p.Add("@Onward", req.Onward, DbType.Int32);
            p.Add("@Backward", req.Backward, DbType.Int32);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@DealId", req.DealID, DbType.Int64);
            var rows = await c.QueryAsync("ChkFlightCity", p, commandType: CommandType.StoredProcedure);
            return rows.ToList().Count > 0; // rows come back when a matching deal already exists
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "ChkFlightCity failed");
            return false;
        }
    }

    /// <summary>
    /// Sends the request as InsertFlightDeals parameters with fixed rules: IsActive is always true,
    /// UpdatedDate is always null, CountryRedirectionID is taken from SubDomineID, and null text
    /// fields are sent as empty strings. Returns false on any error.
    /// </summary>
    public async Task<bool> Save(FeaturedFlightDealSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", req.DealID, DbType.Int64);
            p.Add("@Source", req.Source, DbType.String);
            p.Add("@Destination", req.Destination, DbType.String);
            p.Add("@SearchType", req.SearchType, DbType.String);
            p.Add("@Onward", req.Onward, DbType.Int32);
            p.Add("@Backward", req.Backward, DbType.Int32);
            p.Add("@ImageUrl", req.ImageUrl ?? string.Empty, DbType.String);
            p.Add("@IsActive", true, DbType.Boolean);
            // Default region name when none is given.
            p.Add("@Region", string.IsNullOrWhiteSpace(req.Region) ? "FeauturedFlightDeals" : req.Region, DbType.String);
            p.Add("@CountryRedirectionID", req.SubDomineID, DbType.Int32);
            p.Add("@Airline", req.Airline ?? string.Empty, DbType.String);
            p.Add("@Iscms", req.Iscms, DbType.Boolean);
            // Derived rather than read from the request: an Airline of null or "  " gives false,
            // and any other text gives true. A whitespace airline is still sent unchanged as
            // @Airline.
            p.Add("@IsPreferredAirline", !string.IsNullOrWhiteSpace(req.Airline), DbType.Boolean);
            p.Add("@UpdatedDate", null, DbType.DateTime);
            p.Add("@SourceArabic", req.SourceArabic ?? string.Empty, DbType.String);
            p.Add("@DestinationArabic", req.DestinationArabic ?? string.Empty, DbType.String);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@Priority", req.Priority, DbType.Int32);
            p.Add("@SalesGroup", req.SalesGroup, DbType.Int32);
            p.Add("@SalesChanel", req.SalesChanel ?? string.Empty, DbType.String);

            // ExecuteAsync returns the affected row count, so 0 rows still counts as success; only
            // the -1 that ADO.NET returns when no count is reported gives false.
            return await c.ExecuteAsync("InsertFlightDeals", p, commandType: CommandType.StoredProcedure) >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertFlightDeals failed for DealID={DealID}", req.DealID);
            return false;
        }
    }

    /// <summary>
    /// Returns the affected row count from DeleteFeaturedFlightDeals with flag 1. Ids of zero or
    /// below return 0 without a call, and errors also return 0.
    /// </summary>
    public async Task<int> Delete(long dealId)
    {
        if (dealId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            p.Add("@flag", 1, DbType.Int32); // 1 = delete
            return await c.ExecuteAsync("DeleteFeaturedFlightDeals", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFeaturedFlightDeals (delete) failed for DealID={DealID}", dealId);
            return 0;
        }
    }

    /// <summary>
    /// Uses the same procedure as Delete but with flag 0, and the return value follows the same
    /// rules, so 0 can mean an invalid id, no matching row or an error.
    /// </summary>
    public async Task<int> Toggle(long dealId)
    {
        if (dealId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            p.Add("@flag", 0, DbType.Int32); // 0 = toggle IsActive
            return await c.ExecuteAsync("DeleteFeaturedFlightDeals", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFeaturedFlightDeals (toggle) failed for DealID={DealID}", dealId);
            return 0;
        }
    }

    /// <summary>
    /// Builds a DTO from one dynamic row by column name. The SubDomineID column is read twice: with
    /// SubDomineID 0 and CountryRedirection 12 the result is 12, and with SubDomineID 7 it is 7
    /// whatever CountryRedirection holds.
    /// </summary>
    private static FeaturedFlightDealDTO Map(IDictionary<string, object?> d) => new()
    {
        DealID = RowAccess.GetLong(d, "DealID"),
        Source = RowAccess.GetString(d, "Source"),
        Destination = RowAccess.GetString(d, "Destination"),
        SourceArabic = RowAccess.GetString(d, "SourceArabic"),
        DestinationArabic = RowAccess.GetString(d, "DestinationArabic"),
        SearchType = RowAccess.GetString(d, "SearchType"),
        Onward = RowAccess.GetInt(d, "Onward"),
        Backward = RowAccess.GetInt(d, "Backward"),
        Region = RowAccess.GetString(d, "Region"),
        ImageUrl = RowAccess.GetString(d, "ImageUrl"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        Iscms = RowAccess.GetBool(d, "Iscms"),
        IsPreferredAirline = RowAccess.GetBool(d, "IsPreferredAirline"),
        Airline = RowAccess.GetString(d, "Airline"),
        Priority = RowAccess.GetInt(d, "Priority"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        BranchName = RowAccess.GetString(d, "BranchName"),
        SalesGroup = RowAccess.GetInt(d, "SalesGroup"),
        SalesChanel = RowAccess.GetString(d, "SalesChanel"),
        // Falls back to the CountryRedirection column when SubDomineID is absent or zero.
        SubDomineID = RowAccess.GetInt(d, "SubDomineID") != 0 ? RowAccess.GetInt(d, "SubDomineID") : RowAccess.GetInt(d, "CountryRedirection")
    };
}
