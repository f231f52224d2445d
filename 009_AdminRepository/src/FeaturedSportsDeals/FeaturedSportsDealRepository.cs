/*
 * Lists featured sports event deals and switches or removes a single deal by id. Each method opens
 * and disposes its own connection from the factory and calls one stored procedure. GetAll turns
 * every returned row into a DTO through Map. Database errors are logged as warnings and returned
 * as an empty list or 0, so callers never see an exception from these calls.
 */
namespace Admin.Repository.FeaturedSportsDeals;

using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

public class FeaturedSportsDealRepository : IFeaturedSportsDealRepository
{
    private readonly IDbConnectionFactory _connectionFactory;
    private readonly ILogger<FeaturedSportsDealRepository> _logger;

    public FeaturedSportsDealRepository(IDbConnectionFactory cf, ILogger<FeaturedSportsDealRepository> logger)
    {
        _connectionFactory = cf;
        _logger = logger;
    }

    public async Task<List<FeaturedSportsDealDTO>> GetAll()
    {
        try
        {
            using var c = _connectionFactory.Create();
            // The procedure takes no parameters, so every deal it returns is mapped, active or
            // not.
            return (await c.QueryAsync("SelectFeaturedSportsDeals", commandType: System.Data.CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList()
                .Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectFeaturedSportsDeals failed");
            return new List<FeaturedSportsDealDTO>();
        }
    }

    /// <summary>
    /// Deal ids are longs and are sent as Int64. A non-positive id returns 0 without a database
    /// call.
    /// </summary>
    public async Task<int> Toggle(long dealId)
    {
        if (dealId <= 0)
        {
            return 0;
        }

        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@DealId", dealId, System.Data.DbType.Int64);
            // Returns the affected-row count reported, and 0 can also mean rejected input or a
            // logged failure.
            return await c.ExecuteAsync("ActivateFeaturedSportsDealById", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "ActivateFeaturedSportsDealById failed for DealId={DealId}", dealId);
            return 0;
        }
    }

    /// <summary>
    /// Uses the same guard as Toggle, so a non-positive id returns 0 without a database call.
    /// </summary>
    public async Task<int> Delete(long dealId)
    {
        if (dealId <= 0)
        {
            return 0;
        }

        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@DealId", dealId, System.Data.DbType.Int64);
            // Returns the affected-row count reported for the procedure, or 0 after a logged
            // failure.
            return await c.ExecuteAsync("DeleteFeaturedSportsDealsById", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteFeaturedSportsDealsById failed for DealId={DealId}", dealId);
            return 0;
        }
    }

    /// <summary>
    /// Maps one row by column name. EventDate becomes a DateTime and Price a decimal, while
    /// Eventtime, SearchStartDate and SearchEndDate stay strings, and IsActive is read with GetBool
    /// rather than GetBoolOr.
    /// </summary>
    private static FeaturedSportsDealDTO Map(IDictionary<string, object?> d) => new()
    {
        DealId = RowAccess.GetLong(d, "DealId"),
        EventName = RowAccess.GetString(d, "EventName"),
        HomeTeamCaption = RowAccess.GetString(d, "HomeTeamCaption"),
        AwayTeamCaption = RowAccess.GetString(d, "AwayTeamCaption"),
        HomeTeamImage = RowAccess.GetString(d, "HomeTeamImage"),
        AwayTeamImage = RowAccess.GetString(d, "AwayTeamImage"),
        EventDate = RowAccess.GetDateTime(d, "EventDate"),
        Eventtime = RowAccess.GetString(d, "Eventtime"),
        Sport = RowAccess.GetString(d, "Sport"),
        Tournament = RowAccess.GetString(d, "Tournament"),
        Venue = RowAccess.GetString(d, "Venue"),
        City = RowAccess.GetString(d, "City"),
        Country = RowAccess.GetString(d, "Country"),
        Entity = RowAccess.GetString(d, "Entity"),
        Location = RowAccess.GetString(d, "Location"),
        SearchStartDate = RowAccess.GetString(d, "SearchStartDate"),
        SearchEndDate = RowAccess.GetString(d, "SearchEndDate"),
        Price = RowAccess.GetDecimal(d, "Price"),
        Currency = RowAccess.GetString(d, "Currency"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        IsTicketAvailable = RowAccess.GetBool(d, "IsTicketAvailable")
    };
}
