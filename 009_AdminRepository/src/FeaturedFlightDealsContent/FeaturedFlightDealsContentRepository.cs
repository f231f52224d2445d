/*
 * Reads featured flight deal content rows through the GetFlightDealsContent procedure and maps
 * each one into the same DTO the deal repository uses. A new connection is taken from the factory
 * for each call, and any error is logged and turned into an empty list.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FeaturedFlightDealsContent;

/// <summary>
/// Featured flight deal content reads.
///
/// GetAll -> EXEC GetFlightDealsContent @DealID
/// </summary>
public class FeaturedFlightDealsContentRepository : IFeaturedFlightDealsContentRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<FeaturedFlightDealsContentRepository> _logger;

    public FeaturedFlightDealsContentRepository(IDbConnectionFactory cf, ILogger<FeaturedFlightDealsContentRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Passes dealId straight through with no range check, unlike the deal repository's GetById.
    /// The result is every row returned, possibly none.
    /// </summary>
    public async Task<List<FeaturedFlightDealDTO>> GetAll(long dealId)
    {
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DealID", dealId, DbType.Int64);
            var rows = await c.QueryAsync("GetFlightDealsContent", p, commandType: CommandType.StoredProcedure);
            // Untyped Dapper rows implement IDictionary<string, object>, so the cast lets Map read
            // them by column name.
            return rows.Cast<IDictionary<string, object?>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetFlightDealsContent (list) failed");
            return new();
        }
    }

    /// <summary>
    /// Uses the same column mapping as the deal repository's Map, kept as a separate copy, so a
    /// change to the DTO or to either procedure's columns needs both updated. SubDomineID falls
    /// back to CountryRedirection when it reads as 0.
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
        SubDomineID = RowAccess.GetInt(d, "SubDomineID") != 0 ? RowAccess.GetInt(d, "SubDomineID") : RowAccess.GetInt(d, "CountryRedirection")
    };
}
