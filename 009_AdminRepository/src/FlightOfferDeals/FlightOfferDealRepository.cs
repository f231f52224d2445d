/*
 * Reads and writes flight offer deals through stored procedures, opening a fresh connection from
 * the injected factory on every call. The read methods get flat result rows, one per route fare,
 * and pass them to Group, which turns them into deal DTOs that each hold their route details.
 * Saving takes two steps: SaveHeader returns the deal ID, and the caller passes it to SaveDetail
 * once for each route. Every public method catches all exceptions, logs a warning and returns an
 * empty list, null or 0, so a failure looks the same to callers as an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FlightOfferDeals
{
    /// <summary>
    /// Dapper-based access to the flight offers and deals stored procedures.
    /// </summary>
    public class FlightOfferDealRepository : IFlightOfferDealRepository
    {
        /// <summary>
        /// Connections created from this factory are disposed by the using declaration at the end
        /// of each method, so no connection outlives a single call.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<FlightOfferDealRepository> _logger;

        public FlightOfferDealRepository(IDbConnectionFactory cf, ILogger<FlightOfferDealRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        public async Task<List<FlightOfferDealDTO>> GetAll(int? subDomineId)
        {
            try
            {
                using var c = _cf.Create();
                List<IDictionary<string, object?>> rows;
                if (subDomineId.HasValue && subDomineId.Value > 0)
                {
                    var p = new DynamicParameters();
                    p.Add("@SubDomainId", subDomineId.Value, DbType.Int32);
                    // Each dynamic Dapper row is cast to a dictionary so that Group can read its
                    // columns by name.
                    rows = (await c.QueryAsync("SelectOffersAndDealsDetails_SubDomain", p, commandType: CommandType.StoredProcedure))
                        .Cast<IDictionary<string, object?>>().ToList();
                }
                else
                {
                    var p = new DynamicParameters();
                    // This method passes DealId 0 to ask the general procedure for the full list.
                    // GetById calls the same procedure with a positive ID.
                    p.Add("@DealId", 0, DbType.Int32);
                    rows = (await c.QueryAsync("SelectOffersAndDealsDetails", p, commandType: CommandType.StoredProcedure))
                        .Cast<IDictionary<string, object?>>().ToList();
                }

                // Grouping runs inside the try block, so an error while converting a row also
                // yields an empty list.
                return Group(rows);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectOffersAndDealsDetails failed");
                return new List<FlightOfferDealDTO>();
            }
        }

        /// <summary>
        /// Non-positive IDs return null without touching the database. If the procedure returns
        /// rows for several deals, FirstOrDefault picks the one with the highest DealId, because
        /// Group sorts in descending order. No rows gives null.
        /// </summary>
        public async Task<FlightOfferDealDTO?> GetById(int dealId)
        {
            if (dealId <= 0) return null;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@DealId", dealId, DbType.Int32);
                var rows = (await c.QueryAsync("SelectOffersAndDealsDetails", p, commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object?>>().ToList();
                return Group(rows).FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectOffersAndDealsDetails (by id) failed for id={Id}", dealId);
                return null;
            }
        }

        /// <summary>
        /// Inserts or updates the deal header. Writes DealId, EditFlag, Status, DealArText,
        /// SaleChanel, SalesGroup and CountryRedirectionID along with the deal fields.
        /// Returns the deal ID (or 0 on failure).
        /// </summary>
        public async Task<long> SaveHeader(FlightOfferDealSaveRequest req)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@DealTitle", req.DealTitle ?? string.Empty, DbType.String);
                // Any date left unset in the request falls back to the server's local current time
                // at the moment of saving.
                p.Add("@OfferStartDate", req.OfferStartDate ?? DateTime.Now, DbType.DateTime);
                p.Add("@OfferEndDate", req.OfferEndDate ?? DateTime.Now, DbType.DateTime);
                p.Add("@TravelStartDate", req.TravelStartDate ?? DateTime.Now, DbType.DateTime);
                // TravelEndDate is passed to the header SP as a yyyy-MM-dd string.
                p.Add("@TravelEndDate", (req.TravelEndDate ?? DateTime.Now).ToString("yyyy-MM-dd"), DbType.String);
                // FareAmount is sent as given, with no default, because it is not nullable here.
                p.Add("@FareAmount", req.FareAmount, DbType.Double);
                p.Add("@PropertyType", req.PropertyType ?? "Flight", DbType.String);
                p.Add("@PrefferedAirline", req.PrefferedAirline ?? string.Empty, DbType.String);
                p.Add("@Class", req.Class ?? "Y", DbType.String);
                p.Add("@HomeImage", req.HomeImageUrl ?? string.Empty, DbType.String);
                p.Add("@DetailedImage", req.DetailedImageUrl ?? string.Empty, DbType.String);
                p.Add("@Terms", req.Terms ?? string.Empty, DbType.String);
                // EditFlag tells the procedure whether to update or insert. For example, DealId 42
                // sends EditFlag 1, while DealId 0 sends EditFlag 0 and the procedure's scalar
                // result becomes the new ID.
                p.Add("@DealId", (double)req.DealId, DbType.Double);
                p.Add("@EditFlag", req.DealId > 0 ? 1 : 0, DbType.Int32);
                p.Add("@Status", req.Status ?? "singledestination", DbType.String);
                p.Add("@DealArText", req.DealArText ?? string.Empty, DbType.String);
                // The request's SubDomineId is stored as CountryRedirectionID. Group later reads
                // it back from the column named ID.
                p.Add("@CountryRedirectionID", req.SubDomineId, DbType.Int32);
                p.Add("@SaleChanel", req.SaleChanel ?? string.Empty, DbType.String);
                p.Add("@SalesGroup", req.SalesGroup ?? string.Empty, DbType.String);
                var newId = await c.ExecuteScalarAsync("InsertOffersAndDeals", p, commandType: CommandType.StoredProcedure);
                // ExecuteScalarAsync returns the first column of the first row. If the procedure
                // returns no row, that value is null and maps to 0, the same value a caught
                // failure returns.
                return newId is null ? 0 : Convert.ToInt64(newId);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "InsertOffersAndDeals failed for id={Id}", req.DealId);
                return 0;
            }
        }

        /// <summary>
        /// Writes one route detail of a deal: destination, fares, dates, EditFlag (2 when the
        /// detail flag is 2, otherwise 1), Status, DealFareId and flag. Returns the row ID (or 0 on failure).
        /// </summary>
        public async Task<long> SaveDetail(long dealId, FlightOfferDealSaveDetail detail, string status)
        {
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                // dealId is expected to be the value returned by SaveHeader. It is narrowed to int
                // because the detail procedure takes an Int32 deal ID.
                p.Add("@DealId", (int)dealId, DbType.Int32);
                p.Add("@FlyingFrom", detail.FlyingFrom ?? string.Empty, DbType.String);
                p.Add("@FlyingTo", detail.FlyingTo ?? string.Empty, DbType.String);
                p.Add("@DestWiseImage", detail.DestWiseImageUrl ?? string.Empty, DbType.String);
                p.Add("@ActualFare", detail.ActualFare, DbType.Double);
                p.Add("@OfferFare", detail.OfferFare, DbType.Double);
                p.Add("@OnwardDate", detail.OnwardDate ?? DateTime.Now, DbType.DateTime);
                p.Add("@ReturnDate", detail.ReturnDate ?? DateTime.Now, DbType.DateTime);
                // The raw Flag is also passed unchanged as @flag, so the procedure sees both the
                // collapsed and the original value. For example, Flag 3 sends EditFlag 1 and flag
                // 3.
                p.Add("@EditFlag", detail.Flag == 2 ? 2 : 1, DbType.Int32);
                // The caller supplies status separately for each detail. If it is null, the same
                // default as the header's is used.
                p.Add("@Status", status ?? "singledestination", DbType.String);
                p.Add("@DealFareId", detail.DealFareId, DbType.Int32);
                p.Add("@flag", detail.Flag, DbType.Int32);
                var rowId = await c.ExecuteScalarAsync("InsertOffersAndDealsDetails", p, commandType: CommandType.StoredProcedure);
                // A null scalar becomes 0, so callers cannot tell whether the procedure returned
                // no row or the call failed.
                return rowId is null ? 0 : Convert.ToInt64(rowId);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "InsertOffersAndDealsDetails failed for DealId={DealId}", dealId);
                return 0;
            }
        }

        /// <summary>
        /// Non-positive IDs return 0 without a database call. Otherwise the result is the
        /// affected-row count reported by ExecuteAsync, which may be -1 if the procedure suppresses
        /// row counts.
        /// </summary>
        public async Task<int> Delete(int dealId)
        {
            if (dealId <= 0) return 0;
            try
            {
                using var c = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@DealId", dealId, DbType.Int64);
                // The exception handler returns 0, the same value as a delete that matched no
                // rows.
                return await c.ExecuteAsync("DeleteOffersAndDealsDetails", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "DeleteOffersAndDealsDetails failed for id={Id}", dealId);
                return 0;
            }
        }

        // ─────────────────────────── helpers ───────────────────────────

        private static List<FlightOfferDealDTO> Group(List<IDictionary<string, object?>> rows)
        {
            // Deals are keyed by DealId. The first row seen for a deal supplies its header fields,
            // and every row, including that first one, adds one route detail. For example, rows
            // with DealIds 7, 7 and 9 give deal 7 with two details and deal 9 with one, returned
            // in the order 9, 7.
            var byDeal = new Dictionary<long, FlightOfferDealDTO>();
            foreach (var r in rows)
            {
                var dealId = RowAccess.GetLong(r, "DealId");
                // Rows whose DealId reads as 0 are skipped entirely, so they contribute neither a
                // header nor a detail.
                if (dealId == 0) continue;

                // Header columns in later rows for an already seen deal are ignored, even if they
                // differ from the first row.
                if (!byDeal.TryGetValue(dealId, out var deal))
                {
                    deal = new FlightOfferDealDTO
                    {
                        DealId = dealId,
                        DealTitle = RowAccess.GetString(r, "DealTitle"),
                        DealArText = RowAccess.GetString(r, "DealArText"),
                        OfferStartDate = RowAccess.GetDateTime(r, "OfferStartDate"),
                        OfferEndDate = RowAccess.GetDateTime(r, "OfferEndDate"),
                        TravelStartDate = RowAccess.GetDateTime(r, "TravelStartDate"),
                        TravelEndDate = RowAccess.GetDateTime(r, "TravelEndDate"),
                        FareAmount = RowAccess.GetDouble(r, "FareAmount"),
                        PropertyType = RowAccess.GetString(r, "PropertyType"),
                        PrefferedAirline = RowAccess.GetString(r, "PrefferedAirline"),
                        Class = RowAccess.GetString(r, "Class"),
                        Status = RowAccess.GetString(r, "Status"),
                        Terms = RowAccess.GetString(r, "Terms"),
                        HomeImage = RowAccess.GetString(r, "HomeImage"),
                        DetailedImage = RowAccess.GetString(r, "DetailedImage"),
                        SubDomineId = RowAccess.GetInt(r, "ID"),
                        SaleChanel = RowAccess.GetString(r, "SaleChanel"),
                        SalesGroup = RowAccess.GetString(r, "SalesGroup"),
                    };
                    // The deal is stored once here and mutated in place by later rows through the
                    // reference held in the dictionary.
                    byDeal[dealId] = deal;
                }

                // The detail DTO carries no DealId of its own. It is linked to its deal only by
                // being placed in that deal's Details list.
                deal.Details.Add(new FlightOfferDealDetailDTO
                {
                    DealFareId = RowAccess.GetLong(r, "DealFareId"),
                    FlyingFrom = RowAccess.GetString(r, "FlyingFrom"),
                    FlyingTo = RowAccess.GetString(r, "FlyingTo"),
                    DestWiseImage = RowAccess.GetString(r, "DestWiseImage"),
                    ActualFare = RowAccess.GetDouble(r, "ActualFare"),
                    OfferFare = RowAccess.GetDouble(r, "OfferFare"),
                    OnwardDate = RowAccess.GetDateTime(r, "OnwardDate"),
                    ReturnDate = RowAccess.GetDateTime(r, "ReturnDate"),
                });
            }
            // Sorting by DealId fixes the output order, so callers do not depend on dictionary
            // enumeration order or on the row order from the procedure.
            return byDeal.Values.OrderByDescending(x => x.DealId).ToList();
        }
    }
}
