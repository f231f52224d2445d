/*
 * Reads and writes featured sports deals through two stored procedures: SelectSportsDealsNew,
 * where @Flag picks the action (1 duplicate check, 2 list, 3 single deal, 4 delete, 5 toggle), and
 * InsertSportsDealsNew for saves. Each method creates its own connection from the factory,
 * disposes it on exit, and catches every exception, logging a warning and returning an empty list,
 * null, false or 0. Read methods take Dapper's dynamic rows as name-to-value dictionaries and pass
 * them to Map. Map accepts more than one column name for several fields. Nothing is shared between
 * calls except the factory and the logger.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FeaturedSportsDealsNew;

/// <summary>
/// Repository for the Featured Sports Deal New module.
///
/// Consumes the stored procedures:
///   • SelectSportsDealsNew  (Flag=1/2/3/4/5)
///   • InsertSportsDealsNew
///
/// All methods follow the never-throw convention: logger.LogWarning
/// + safe default on exception.
/// </summary>
public class FeaturedSportsDealNewRepository : IFeaturedSportsDealNewRepository
{
    /// <summary>
    /// Every method asks this factory for a new connection, and its using declaration disposes that
    /// connection when the method ends.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<FeaturedSportsDealNewRepository> _logger;

    public FeaturedSportsDealNewRepository(
        IDbConnectionFactory cf,
        ILogger<FeaturedSportsDealNewRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<FeaturedSportsDealNewDTO>> GetAll()
    {
        try
        {
            using var c = _cf.Create();            var p = new DynamicParameters();
            p.Add("@Flag", 2, DbType.Int32);

            // Dapper's non-generic QueryAsync yields dynamic rows, and its row objects implement
            // IDictionary<string, object>, so the cast lets Map look up columns by name.
            var rows = (await c.QueryAsync("SelectSportsDealsNew", p, commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object>>()
                .ToList();

            return rows.Select(Map).ToList();
        }
        catch (Exception exp)
        {
            _logger.LogWarning(exp, "SelectSportsDealsNew (Flag=2) failed");
            // An empty list comes back both when the query fails and when there are no deals, so a
            // caller cannot tell the two apart from the result.
            return new List<FeaturedSportsDealNewDTO>();
        }
    }

    public async Task<FeaturedSportsDealNewDTO?> GetById(long dealId)
    {
        // A zero or negative id returns null without a database call, which is the same result as
        // a deal that is not found.
        if (dealId <= 0) return null;

        try
        {
            using var c = _cf.Create();            var p = new DynamicParameters();
            p.Add("@DealId", dealId, DbType.Int64);
            p.Add("@Flag", 3, DbType.Int32);

            var rows = (await c.QueryAsync("SelectSportsDealsNew", p, commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object>>()
                .ToList();

            // Only the first row is mapped; any further rows the procedure returns are ignored.
            return rows.Count > 0 ? Map(rows[0]) : null;
        }
        catch (Exception exp)
        {
            _logger.LogWarning(exp, "SelectSportsDealsNew (Flag=3) failed for DealId={DealId}", dealId);
            return null;
        }
    }

    /// <summary>
    /// Any row returned with Flag 1 counts as a duplicate for the scope sent: branch, entity,
    /// location, onward and backward flags, plus the deal's own id. If the check itself fails, the
    /// method returns false, which reads as no duplicate.
    /// </summary>
    public async Task<bool> ExistsForScope(FeaturedSportsDealNewSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();            var p = new DynamicParameters();
            p.Add("@DealId", req.DealId, DbType.Int64);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            // Null texts are sent as empty strings, so the procedure never receives NULL for these
            // parameters.
            p.Add("@Entity", req.Entity ?? string.Empty, DbType.String);
            p.Add("@Location", req.Location ?? string.Empty, DbType.String);
            p.Add("@Onward", req.Onward, DbType.Byte);
            p.Add("@Backward", req.Backward, DbType.Byte);
            p.Add("@Flag", 1, DbType.Int32);

            var rows = await c.QueryAsync(
                "SelectSportsDealsNew", p, commandType: CommandType.StoredProcedure);
            return rows.ToList().Count > 0;
        }
        catch (Exception exp)
        {
            _logger.LogWarning(exp, "SelectSportsDealsNew (Flag=1) duplicate-check failed");
            return false;
        }
    }

    public async Task<bool> Save(FeaturedSportsDealNewSaveRequest req)
    {
        try
        {
            using var c = _cf.Create();            var p = new DynamicParameters();
            p.Add("@DealID", req.DealId, DbType.Int64);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@Entity", req.Entity ?? string.Empty, DbType.String);
            p.Add("@Location", req.Location ?? string.Empty, DbType.String);
            p.Add("@Onward", req.Onward, DbType.Byte);
            p.Add("@Backward", req.Backward, DbType.Byte);
            p.Add("@ImageUrl", req.ImageUrl ?? string.Empty, DbType.String);
            // The request's SubDomineID is sent as @CountryRedirection. Map reads it back from
            // either CountryRedirection or SubDomineID.
            p.Add("@CountryRedirection", req.SubDomineID, DbType.Int32);
            p.Add("@EntityArabic", req.EntityArabic ?? string.Empty, DbType.String);
            p.Add("@LocationArabic", req.LocationArabic ?? string.Empty, DbType.String);
            p.Add("@Priority", req.Priority, DbType.Int32);
            p.Add("@SearchType", req.SearchType ?? string.Empty, DbType.String);
            p.Add("@SportsId", req.SportsId ?? string.Empty, DbType.String);
            p.Add("@LocSearchType", req.LocSearchType ?? string.Empty, DbType.String);
            p.Add("@LocId", req.LocId ?? string.Empty, DbType.String);
            p.Add("@SecImageUrl", req.SecImageUrl ?? string.Empty, DbType.String);

            var rows = await c.ExecuteAsync(
                "InsertSportsDealsNew", p, commandType: CommandType.StoredProcedure);
            // Any affected-row count of zero or more is reported as success. An exception gives
            // false.
            return rows >= 0;
        }
        catch (Exception exp)
        {
            _logger.LogWarning(exp, "InsertSportsDealsNew failed for DealId={DealId}", req.DealId);
            return false;
        }
    }

    public async Task<int> Delete(long dealId)
    {
        if (dealId <= 0) return 0;

        try
        {
            using var c = _cf.Create();            var p = new DynamicParameters();
            p.Add("@DealId", dealId, DbType.Int64);
            p.Add("@Flag", 4, DbType.Int32);

            // Delete is a Flag 4 call on the select procedure. It returns the affected-row count
            // from ExecuteAsync, or 0 for an invalid id or a failure.
            return await c.ExecuteAsync("SelectSportsDealsNew", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception exp)
        {
            _logger.LogWarning(exp, "SelectSportsDealsNew (Flag=4 delete) failed for DealId={DealId}", dealId);
            return 0;
        }
    }

    public async Task<int> Toggle(long dealId)
    {
        if (dealId <= 0) return 0;

        try
        {
            using var c = _cf.Create();            var p = new DynamicParameters();
            p.Add("@DealId", dealId, DbType.Int64);
            p.Add("@Flag", 5, DbType.Int32);

            // Toggle is a Flag 5 call on the same procedure and follows Delete's return rules: the
            // affected-row count, or 0 for an invalid id or an error.
            return await c.ExecuteAsync("SelectSportsDealsNew", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception exp)
        {
            _logger.LogWarning(exp, "SelectSportsDealsNew (Flag=5 toggle) failed for DealId={DealId}", dealId);
            return 0;
        }
    }

    /// <summary>
    /// Where the same field can come under two column names, Map tries the first one and falls back
    /// to the second. For DealId and SubDomineID the fallback applies when the first lookup gives
    /// 0: a row whose DealID lookup gives 0 but whose DealId is 42 maps to 42. For Entity and
    /// Location the fallback applies when the first lookup gives null, and then SportsEntity and
    /// SportsLocation are used.
    /// </summary>
    private static FeaturedSportsDealNewDTO Map(IDictionary<string, object> d) => new FeaturedSportsDealNewDTO
    {
        DealId = RowAccess.GetLong(d, "DealID") != 0 ? RowAccess.GetLong(d, "DealID") : RowAccess.GetLong(d, "DealId"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        BranchName = RowAccess.GetString(d, "BranchName"),
        Entity = RowAccess.GetString(d, "Entity") ?? RowAccess.GetString(d, "SportsEntity"),
        Location = RowAccess.GetString(d, "Location") ?? RowAccess.GetString(d, "SportsLocation"),
        EntityArabic = RowAccess.GetString(d, "EntityArabic"),
        LocationArabic = RowAccess.GetString(d, "LocationArabic"),
        Onward = RowAccess.GetInt(d, "Onward"),
        Backward = RowAccess.GetInt(d, "Backward"),
        ImageUrl = RowAccess.GetString(d, "ImageUrl"),
        SecImageUrl = RowAccess.GetString(d, "SecImageUrl"),
        SubDomineID = RowAccess.GetInt(d, "CountryRedirection") != 0
            ? RowAccess.GetInt(d, "CountryRedirection")
            : RowAccess.GetInt(d, "SubDomineID"),
        Priority = RowAccess.GetInt(d, "Priority"),
        SearchType = RowAccess.GetString(d, "SearchType"),
        SportsId = RowAccess.GetString(d, "SportsId"),
        LocSearchType = RowAccess.GetString(d, "LocSearchType"),
        LocId = RowAccess.GetString(d, "LocId"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
    };
}
