/*
 * Wraps the SQL Server stored procedures behind destination markup and discount rules: listing,
 * loading one rule, saving, toggling, soft-deleting, reading criteria and search module options,
 * and replacing a rule's criteria links. Every public method opens its own connection from the
 * injected factory and disposes it when the method returns, so calls share no connection or
 * transaction. Parameters go through Dapper, either as explicitly typed DynamicParameters or as an
 * anonymous object. SaveCriteriaRelations works on a rule identified by its discount id.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Repository.DestinationMarkup
{
    public class DestinationMarkupRepository : IDestinationMarkupRepository
    {
        /// <summary>
        /// Source of connections; each method calls Create exactly once and holds the connection
        /// only for that method's `using` scope.
        /// </summary>
        private readonly IDbConnectionFactory _connectionFactory;

        public DestinationMarkupRepository(IDbConnectionFactory connectionFactory)
        {
            _connectionFactory = connectionFactory;
        }

        /// <summary>
        /// Passes every filter straight through to the listing procedure; only filterName is
        /// normalised before sending.
        /// </summary>
        public async Task<List<DestinationMarkupListRow>> GetList(
            int mode,
            int agencyId,
            int iataBranchId,
            int apiId,
            int transactionTypeId,
            string filterName)
        {
            using var conn = _connectionFactory.Create();

            var p = new DynamicParameters();
            p.Add("@Mode", mode, DbType.Int32);
            p.Add("@AgencyId", agencyId, DbType.Int32);
            p.Add("@IATABranchId", iataBranchId, DbType.Int32);
            p.Add("@APIId", apiId, DbType.Int32);
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
            // Empty or whitespace-only text, e.g. "   ", is sent as a database null rather than as
            // the raw string.
            p.Add("@filterName", string.IsNullOrWhiteSpace(filterName) ? null : filterName, DbType.String);

            var rows = await conn.QueryAsync<DestinationMarkupListRow>(
                "SelectAllMarkupByDestination",
                p,
                commandType: CommandType.StoredProcedure);

            // Copies the rows into a List to match the return type, so callers do not enumerate a
            // Dapper result after the connection is disposed.
            return rows.ToList();
        }

        /// <summary>
        /// Returns the first row the procedure yields, or the type's default (null for a class)
        /// when no row comes back, so callers must handle a missing rule.
        /// </summary>
        public async Task<DestinationMarkupDetail> GetById(int discountId)
        {
            using var conn = _connectionFactory.Create();

            var p = new DynamicParameters();
            p.Add("@DiscountID", discountId, DbType.Int32);

            return await conn.QueryFirstOrDefaultAsync<DestinationMarkupDetail>(
                "SelectAllMarkupByDestinationByID",
                p,
                commandType: CommandType.StoredProcedure);
        }

        public async Task<int> Save(SaveDestinationMarkupRequest req, string userName)
        {
            using var conn = _connectionFactory.Create();

            var p = new DynamicParameters();
            p.Add("@DiscountID", req.DiscountId, DbType.Int32);
            // A null Name is sent as an empty string and a null Discount as the text "0", so these
            // two parameters are never database null from here.
            p.Add("@Name", req.Name ?? string.Empty, DbType.String);
            p.Add("@AgencyID", req.AgencyId, DbType.Int32);
            p.Add("@Discount", req.Discount ?? "0", DbType.String);
            p.Add("@APIID", req.APIId, DbType.Int32);
            // The timestamp comes from the web server's local clock at call time, not from the
            // request.
            p.Add("@Date", DateTime.Now, DbType.DateTime);
            p.Add("@DestinationCode", req.DestinationCode, DbType.String);
            p.Add("@IsActive", req.IsActive, DbType.Boolean);
            p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
            p.Add("@BookingClass", req.BookingClass, DbType.String);
            p.Add("@CabinType", req.CabinType, DbType.String);
            p.Add("@ExcludeGeneralDiscount", req.ExcludeGeneralDiscount, DbType.Boolean);
            p.Add("@ExcludeSupplierwiseDiscount", req.ExcludeSupplierwiseDiscount, DbType.Boolean);
            p.Add("@OriginCode", req.OriginCode, DbType.String);
            p.Add("@SearchType", req.SearchType, DbType.String);
            p.Add("@IsMetaSearch", req.IsMetaSearch, DbType.Boolean);
            p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
            p.Add("@HapId", req.HapId, DbType.Int32);
            p.Add("@MetaType", req.MetaType, DbType.Int32);
            // @Disable is always false here, whatever the request carries.
            p.Add("@Disable", 0, DbType.Boolean);
            p.Add("@TotalDiscount", req.TotalDiscount, DbType.String);
            p.Add("@AirlineCode", req.AirlineCode, DbType.String);
            // Any positive id marks an edit, e.g. DiscountId 42 gives 1, while 0 or a negative id
            // gives 0.
            p.Add("@IsEdit", req.DiscountId > 0 ? 1 : 0, DbType.Int32);
            p.Add("@SourceCountry", req.SourceCountry, DbType.String);
            p.Add("@DestCountry", req.DestCountry, DbType.String);
            p.Add("@IsSourceExcluded", req.IsSourceExcluded, DbType.Boolean);
            p.Add("@IsDestExcluded", req.IsDestExcluded, DbType.Boolean);
            p.Add("@IsSourceAllAirport", req.IsSourceAllAirport, DbType.Boolean);
            p.Add("@IsDestAllAirport", req.IsDestAllAirport, DbType.Boolean);
            p.Add("@PreferredAirlines", req.PreferredAirlines, DbType.String);
            p.Add("@ApplyTotalAmount", req.ApplyTotalAmount, DbType.Boolean);
            p.Add("@SubTransactionTypeId", req.SubTransactionTypeId, DbType.Int32);
            p.Add("@IsAllCountrySource", req.IsAllCountrySource, DbType.Boolean);
            p.Add("@IsAllCountryDestination", req.IsAllCountryDestination, DbType.Boolean);
            // The RBD settings here and the flight-number mode further down are always sent as 0;
            // the request has no say in them.
            p.Add("@RBDUsageType", 0, DbType.Int32);
            p.Add("@RBDApplyOn", 0, DbType.Int32);
            p.Add("@DiscountApplicableFrom", req.DiscountApplicableFrom, DbType.DateTime);
            p.Add("@DiscountApplicableTo", req.DiscountApplicableTo, DbType.DateTime);
            p.Add("@TravelDateFrom", req.TravelDateFrom, DbType.DateTime);
            p.Add("@TravelDateTo", req.TravelDateTo, DbType.DateTime);
            p.Add("@TravelBookingDateDiffinMins", req.TravelBookingDateDiffinMins, DbType.Int64);
            p.Add("@FlightNumDiscountApplyOn", 0, DbType.Int32);
            p.Add("@MaxApplicableDiscount", req.MaxApplicableDiscount, DbType.Decimal);
            p.Add("@MaxApplicablePerPersonDiscount", req.MaxApplicablePerPersonDiscount, DbType.Decimal);
            p.Add("@MinTransactionAmount", req.MinTransactionAmount, DbType.Decimal);
            p.Add("@MinTransactionPerRoomNightAmount", req.MinTransactionPerRoomNightAmount, DbType.Decimal);
            p.Add("@UserName", userName, DbType.String);
            // Always false, so Save never requests deletion; removal goes through SoftDelete.
            p.Add("@IsDelete", false, DbType.Boolean);
            p.Add("@SalesChanel", req.SalesChanel, DbType.String);
            p.Add("@SalesGroup", req.SalesGroup, DbType.String);
            p.Add("@IsDomesticOrIn", req.IsDomesticOrIn, DbType.String);
            p.Add("@PaxType", req.PaxType, DbType.String);
            p.Add("@IsPromotion", req.IsPromotion, DbType.Boolean);
            p.Add("@PromotionText", req.PromotionText, DbType.String);
            p.Add("@DestAirport", req.DestAirport, DbType.String);

            // ExecuteScalar reads the first column of the first row the procedure selects.
            var res = await conn.ExecuteScalarAsync<object>(
                "DestinationWiseMarkup_INSERT",
                p,
                commandType: CommandType.StoredProcedure);

            // No value yields 0; any numeric type is converted, e.g. a decimal 57 becomes 57.
            return res == null ? 0 : Convert.ToInt32(res);
        }

        /// <summary>
        /// Returns ExecuteAsync's affected-row count; the anonymous object supplies a parameter
        /// named id, which must match the procedure's parameter name.
        /// </summary>
        public async Task<int> ToggleActive(int discountId)
        {
            using var conn = _connectionFactory.Create();
            return await conn.ExecuteAsync(
                "ToggleDestinationMarkupActive",
                new { id = discountId },
                commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Same shape as ToggleActive; the count is whatever SQL Server reports, which is -1 when
        /// the procedure suppresses row counts.
        /// </summary>
        public async Task<int> SoftDelete(int discountId)
        {
            using var conn = _connectionFactory.Create();
            return await conn.ExecuteAsync(
                "SoftDeleteDestinationMarkup",
                new { id = discountId },
                commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Loads the selectable criteria for one transaction type.
        /// </summary>
        public async Task<List<CriteriaOption>> GetCriteria(int transactionTypeId)
        {
            using var conn = _connectionFactory.Create();

            var p = new DynamicParameters();
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);

            var rows = await conn.QueryAsync<CriteriaOption>(
                "DiscountCriteria_Select",
                p,
                commandType: CommandType.StoredProcedure);

            return rows.ToList();
        }

        public async Task<List<SearchModuleTypeOption>> GetSearchModuleTypes()
        {
            using var conn = _connectionFactory.Create();
            try
            {
                var rows = await conn.QueryAsync<SearchModuleTypeOption>(
                    "GetSearchModuleTypeData",
                    commandType: CommandType.StoredProcedure);

                return rows.ToList();
            }
            catch
            {
                // Any exception, including connection or procedure errors, is swallowed and yields
                // an empty list, so callers cannot tell a failure from having no options.
                return new List<SearchModuleTypeOption>();
            }
        }

        /// <summary>
        /// Replaces the rule's criteria links: the first accepted id asks the procedure to remove
        /// existing links, and later ids are added alongside it.
        /// </summary>
        public async Task SaveCriteriaRelations(int discountId, IEnumerable<int> criteriaIds)
        {
            using var conn = _connectionFactory.Create();

            // `first` stays true until one id has been sent, and it drives both @RemoveExisting
            // and the fallback delete below.
            var first = true;
            var seen = new HashSet<int>();

            foreach (var cid in criteriaIds)
            {
                // Ids of zero or less and repeats are skipped. For example, [3, 0, 3, 5] sends 3
                // with RemoveExisting true, then 5 with false.
                if (cid <= 0 || !seen.Add(cid)) continue;

                var p = new DynamicParameters();
                // DiscountID is sent as Int64 here, while the other methods send it as Int32.
                p.Add("@DiscountID", discountId, DbType.Int64);
                p.Add("@CriteriaID", cid, DbType.Int32);
                p.Add("@RemoveExisting", first, DbType.Boolean);

                // Each link is a separate call on the same connection, and no transaction is
                // opened in this method.
                await conn.ExecuteAsync(
                    "DestinationWiseMarkupCriteriaReln_INSERT",
                    p,
                    commandType: CommandType.StoredProcedure);

                first = false;
            }

            // Reached only when no id was accepted, which covers an empty list or one holding only
            // invalid or duplicate ids. The inline DELETE then clears every link for the rule, so
            // it ends up with no criteria.
            if (first)
            {
                await conn.ExecuteAsync(
                    "DELETE FROM [dbo].[DestinationWiseMarkupCriteriaReln] WHERE DiscountID = @id",
                    new { id = discountId });
            }
        }
    }
}
