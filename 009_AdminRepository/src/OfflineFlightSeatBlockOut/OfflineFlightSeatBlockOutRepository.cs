/*
 * Reads and writes pre-purchased airline seat deals through stored procedures, creating a fresh
 * connection from the injected factory for every call and disposing it when the call ends. Both
 * read paths turn each Dapper row into a deal DTO through the single Map method, so the column
 * names there must match what the list and by-ID procedures return. Every public method catches
 * all exceptions, logs a warning naming the procedure and, where there is one, the deal ID, and
 * returns an empty list, null, false or zero instead of throwing. Apart from the factory and
 * logger, calls share no state and can run in any order.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.OfflineFlightSeatBlockOut
{
    public class OfflineFlightSeatBlockOutRepository : IOfflineFlightSeatBlockOutRepository
    {
        /// <summary>
        /// Each method creates its own connection from this factory and disposes it, so the
        /// repository never holds a connection open between calls.
        /// </summary>
        private readonly IDbConnectionFactory _db;
        private readonly ILogger<OfflineFlightSeatBlockOutRepository> _logger;

        public OfflineFlightSeatBlockOutRepository(IDbConnectionFactory cf, ILogger<OfflineFlightSeatBlockOutRepository> logger)
        {
            _db = cf;
            _logger = logger;
        }

        /// <summary>
        /// Returns every deal the list procedure yields, in the order it yields them. A failure
        /// also gives an empty list, so only the log tells an error apart from having no deals.
        /// </summary>
        public async Task<List<OfflineFlightSeatBlockOutDTO>> GetAll()
        {
            try
            {
                using var c = _db.Create();
                var rows = await c.QueryAsync("SelectAllFlightOfflineDealDetails", null, commandType: CommandType.StoredProcedure);
                // Non-generic QueryAsync yields Dapper rows, which implement IDictionary<string,
                // object>, so the cast lets Map read columns by name.
                return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectAllFlightOfflineDealDetails failed"); return new(); }
        }

        /// <summary>
        /// An ID of zero or below returns null without touching the database. Otherwise null means
        /// either that no row came back or that a failure was logged.
        /// </summary>
        public async Task<OfflineFlightSeatBlockOutDTO?> GetById(long dealId)
        {
            if (dealId <= 0) return null;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@DealID", dealId, DbType.Int64);
                var rs = (await c.QueryAsync("SelectFlightDealDetailsWithID", p, commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object>>().ToList();
                // Only the first row is mapped, and any further rows the procedure returns are
                // ignored.
                return rs.Count > 0 ? Map(rs[0]) : null;
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectFlightDealDetailsWithID failed for DealID={DealId}", dealId); return null; }
        }

        /// <summary>
        /// Sends the whole request to the update procedure in one call. It returns true when the
        /// procedure completes with a reported count of zero or more, and false when it throws.
        /// </summary>
        public async Task<bool> Save(OfflineFlightSeatBlockOutSaveRequest req)
        {
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@DealID",                req.DealID,                         DbType.Int64);
                // Null text fields become empty strings so the procedure always gets a value for
                // them. The one exception is CabinType, which falls back to Economy.
                p.Add("@DealName",              req.DealName ?? string.Empty,        DbType.String);
                p.Add("@DealDescription",       req.DealDescription ?? string.Empty, DbType.String);
                p.Add("@AirlineCode",           req.AirlineCode ?? string.Empty,     DbType.String);
                p.Add("@DealRules",             req.DealRules ?? string.Empty,       DbType.String);
                p.Add("@Source",                req.Source ?? string.Empty,          DbType.String);
                p.Add("@Destination",           req.Destination ?? string.Empty,     DbType.String);
                p.Add("@CabinType",             req.CabinType ?? "Economy",          DbType.String);
                p.Add("@RBD",                   req.RBD ?? string.Empty,             DbType.String);
                // Missing validity dates default to the current UTC time and to one year after it.
                // For example, a request with neither date gets a window running from now to
                // exactly one year from now.
                p.Add("@ValidFrom",             req.ValidFrom ?? DateTime.UtcNow,   DbType.DateTime);
                p.Add("@ValidTo",               req.ValidTo ?? DateTime.UtcNow.AddYears(1), DbType.DateTime);
                // Both arrival parameters always get the current UTC time, and nothing from the
                // request is sent for them.
                p.Add("@OnwardArrival",         DateTime.UtcNow,                     DbType.DateTime);
                p.Add("@ReturnArrival",         DateTime.UtcNow,                     DbType.DateTime);
                p.Add("@AdultRate",             req.AdultRate,                       DbType.Double);
                p.Add("@ChildRate",             req.ChildRate,                       DbType.Double);
                p.Add("@InfantRate",            req.InfantRate,                      DbType.Double);
                p.Add("@BlockOutSeats",         req.BlockOutSeats,                   DbType.Int32);
                p.Add("@IsActive",              req.IsActive,                        DbType.Boolean);
                p.Add("@IsRoundTrip",           req.IsRoundTrip,                     DbType.Boolean);
                p.Add("@GroupPNR",              req.GroupPnr ?? string.Empty,        DbType.String);
                p.Add("@BlackOutDates",         req.BlackoutDates ?? string.Empty,   DbType.String);
                // The refundable flag goes in the FareRules parameter, and Map reads the FareRules
                // column back into IsRefundable, so the two must change together.
                p.Add("@FareRules",             req.IsRefundable,                    DbType.Boolean);
                p.Add("@BaggageAllowance",      req.BaggageAllowance ?? string.Empty, DbType.String);
                p.Add("@OnwardStartTime",       req.OnwardStartTime ?? string.Empty, DbType.String);
                p.Add("@OnwardEndTime",         req.OnwardEndTime ?? string.Empty,   DbType.String);
                p.Add("@ReturnStartTime",       req.ReturnStartTime ?? string.Empty, DbType.String);
                p.Add("@ReturnEndTime",         req.ReturnEndTime ?? string.Empty,   DbType.String);
                p.Add("@OfflineImage",          req.Image ?? string.Empty,           DbType.String);
                p.Add("@OnwardNextDayArrival",  req.OnwardNextDayArrival,            DbType.Boolean);
                p.Add("@ReturnNextDayArrival",  req.ReturnNextDayArrival,            DbType.Boolean);
                p.Add("@OnwardTotalDuration",   req.OnwardTotalDuration ?? string.Empty, DbType.String);
                p.Add("@ReturnTotalDuration",   req.ReturnTotalDuration ?? string.Empty, DbType.String);
                p.Add("@OnwardFlightNo",        req.OnwardFlightNo,                  DbType.Int32);
                p.Add("@ReturnFlightNo",        req.ReturnFlightNo,                  DbType.Int32);
                p.Add("@FareRulesDescription",  req.FareRuleDescription ?? string.Empty, DbType.String);
                return await c.ExecuteAsync("UpdateFlightOfflineBookingDetails", p, commandType: CommandType.StoredProcedure) >= 0;
            }
            catch (Exception ex) { _logger.LogWarning(ex, "UpdateFlightOfflineBookingDetails failed for DealID={DealId}", req.DealID); return false; }
        }

        /// <summary>
        /// Returns the affected-row count reported for the delete. Zero covers three cases: an ID
        /// of zero or below (no call is made), no matching row, and a logged failure.
        /// </summary>
        public async Task<int> Delete(long dealId)
        {
            if (dealId <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters(); p.Add("@DealID", dealId, DbType.Int64);
                return await c.ExecuteAsync("DeleteFlightDeal", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "DeleteFlightDeal failed for DealID={DealId}", dealId); return 0; }
        }

        /// <summary>
        /// Sets a deal's active state, sending the flag as the integer 1 or 0 rather than a
        /// boolean. Its return value follows the same rules as Delete.
        /// </summary>
        public async Task<int> Toggle(long dealId, bool newIsActive)
        {
            if (dealId <= 0) return 0;
            try
            {
                using var c = _db.Create();
                var p = new DynamicParameters();
                p.Add("@DealID", dealId,                          DbType.Int64);
                p.Add("@Flag",   newIsActive ? 1 : 0,             DbType.Int32);
                return await c.ExecuteAsync("DisableEnableFlightOfflineDeals", p, commandType: CommandType.StoredProcedure);
            }
            catch (Exception ex) { _logger.LogWarning(ex, "DisableEnableFlightOfflineDeals failed for DealID={DealId}", dealId); return 0; }
        }

        /// <summary>
        /// Builds a deal DTO from one row by column name. Image is read from the OfflineImage
        /// column and falls back to the Image column when that lookup yields null, so a result set
        /// with either column name fills it.
        /// </summary>
        private static OfflineFlightSeatBlockOutDTO Map(IDictionary<string, object> d) => new()
        {
            DealID             = RowAccess.GetLong(d, "DealID"),
            DealName           = RowAccess.GetString(d, "DealName"),
            DealDescription    = RowAccess.GetString(d, "DealDescription"),
            AirlineCode        = RowAccess.GetString(d, "AirlineCode"),
            DealRules          = RowAccess.GetString(d, "DealRules"),
            Source             = RowAccess.GetString(d, "Source"),
            Destination        = RowAccess.GetString(d, "Destination"),
            CabinType          = RowAccess.GetString(d, "CabinType"),
            RBD                = RowAccess.GetString(d, "RBD"),
            ValidFrom          = RowAccess.GetDateTime(d, "ValidFrom"),
            ValidTo            = RowAccess.GetDateTime(d, "ValidTo"),
            AdultRate          = RowAccess.GetDouble(d, "AdultRate"),
            ChildRate          = RowAccess.GetDouble(d, "ChildRate"),
            InfantRate         = RowAccess.GetDouble(d, "InfantRate"),
            BlockOutSeats      = RowAccess.GetInt(d, "BlockOutSeats"),
            IsActive           = RowAccess.GetBool(d, "IsActive"),
            IsRoundTrip        = RowAccess.GetBool(d, "IsRoundTrip"),
            GroupPnr           = RowAccess.GetString(d, "GroupPNR"),
            BlackoutDates      = RowAccess.GetString(d, "BlackOutDates"),
            IsRefundable       = RowAccess.GetBool(d, "FareRules"),
            BaggageAllowance   = RowAccess.GetString(d, "BaggageAllowance"),
            OnwardStartTime    = RowAccess.GetString(d, "OnwardStartTime"),
            OnwardEndTime      = RowAccess.GetString(d, "OnwardEndTime"),
            ReturnStartTime    = RowAccess.GetString(d, "ReturnStartTime"),
            ReturnEndTime      = RowAccess.GetString(d, "ReturnEndTime"),
            Image              = RowAccess.GetString(d, "OfflineImage") ?? RowAccess.GetString(d, "Image"),
            OnwardNextDayArrival = RowAccess.GetBool(d, "OnwardNextDayArrival"),
            ReturnNextDayArrival = RowAccess.GetBool(d, "ReturnNextDayArrival"),
            OnwardTotalDuration  = RowAccess.GetString(d, "OnwardTotalDuration"),
            ReturnTotalDuration  = RowAccess.GetString(d, "ReturnTotalDuration"),
            OnwardFlightNo       = RowAccess.GetInt(d, "OnwardFlightNo"),
            ReturnFlightNo       = RowAccess.GetInt(d, "ReturnFlightNo"),
            FareRuleDescription  = RowAccess.GetString(d, "FareRulesDescription"),
        };
    }
}
