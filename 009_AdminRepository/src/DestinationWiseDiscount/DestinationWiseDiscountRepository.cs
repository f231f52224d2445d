/*
 * Reads and writes discount rules through stored procedures, using one short-lived connection per
 * call. GetList and GetById map result rows onto DTOs with Dapper. Save packs a request into a
 * long parameter list and returns the procedure's scalar result as an int. ToggleActive and
 * SoftDelete pass only an id and return the affected-row count. The only shared state is the
 * injected connection factory, so the methods can be called in any order.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.DestinationWiseDiscount
{
    public class DestinationWiseDiscountRepository : IDestinationWiseDiscountRepository
    {
        /// <summary>
        /// This is the only state in the class. Every method asks it for a new connection and
        /// disposes that connection when the method ends, so no connection is held between calls.
        /// </summary>
        private readonly IDbConnectionFactory _cf;

        public DestinationWiseDiscountRepository(IDbConnectionFactory cf)
        {
            _cf = cf;
        }

        /// <summary>
        /// mode, agencyId, iataBranchId, apiId and transactionTypeId pass through unchanged as
        /// Int32 parameters; only filterName is normalised.
        /// </summary>
        public async Task<List<DestinationWiseDiscountListRow>> GetList(
            int mode, int agencyId, int iataBranchId,
            int apiId, int transactionTypeId, string? filterName)
        {
            // The using declaration disposes this connection when the method exits, and Dapper
            // opens it for the call if it is closed.
            using var conn = _cf.Create();

            var p = new DynamicParameters();
            p.Add("@Mode",            mode,            DbType.Int32);
            p.Add("@AgencyId",        agencyId,        DbType.Int32);
            p.Add("@IATABranchId",    iataBranchId,    DbType.Int32);
            p.Add("@APIId",           apiId,           DbType.Int32);
            p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
            // Empty or whitespace-only filters are sent as null, so "" and "  " both reach the
            // procedure as a database NULL rather than as a blank string.
            p.Add("@filterName",      string.IsNullOrWhiteSpace(filterName) ? null : filterName,
                                                       DbType.String);

            // QueryAsync buffers all rows by default, and ToList copies them into the List the
            // signature requires, giving an empty list when no rows come back.
            return (await conn.QueryAsync<DestinationWiseDiscountListRow>(
                "SelectAllActiveDestinationWiseDiscounts", p,
                commandType: CommandType.StoredProcedure)).ToList();
        }

        public async Task<DestinationWiseDiscountDetail?> GetById(int discountId)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@DiscountID", discountId, DbType.Int32);

            // Returns null when the procedure yields no row, and the first row when it yields
            // several.
            return await conn.QueryFirstOrDefaultAsync<DestinationWiseDiscountDetail>(
                "SelectAllDiscountByDestinationByID", p,
                commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Calls SaveDestinationByDiscount and returns its scalar result as an int (0 when null).
        /// IsEdit = req.DiscountId > 0
        /// </summary>
        public async Task<int> Save(SaveDestinationWiseDiscountRequest req, string userName)
        {
            // Request fields are copied one-to-one into named parameters, and nullable fields
            // without a fallback here are sent as NULL.
            using var conn = _cf.Create();
            var p = new DynamicParameters();

            p.Add("@DiscountID",                    req.DiscountId,                  DbType.Int32);
            // A null name falls back to an empty string and a null discount to the string "0", so
            // neither parameter is sent as NULL; the discount stays a string, not a number.
            p.Add("@Name",                          req.Name ?? string.Empty,         DbType.String);
            p.Add("@Discount",                      req.Discount ?? "0",              DbType.String);
            p.Add("@APIID",                         req.APIId,                        DbType.Int32);
            p.Add("@AgencyID",                      req.AgencyId,                     DbType.Int32);
            p.Add("@DestinationCode",               req.DestinationCode,              DbType.String);
            // Stamped with the server's local clock at call time, not taken from the request.
            p.Add("@Date",                          DateTime.Now,                     DbType.DateTime);
            p.Add("@IsActive",                      req.IsActive,                     DbType.Boolean);
            p.Add("@TransactionTypeId",             req.TransactionTypeId,            DbType.Int32);
            p.Add("@BookingClass",                  req.BookingClass,                 DbType.String);
            p.Add("@CabinType",                     req.CabinType,                    DbType.String);
            p.Add("@ExcludeSupplierwiseDiscount",   req.ExcludeSupplierwiseDiscount,  DbType.Boolean);
            p.Add("@ExcludeGeneralDiscount",        req.ExcludeGeneralDiscount,       DbType.Boolean);
            p.Add("@OriginCode",                    req.OriginCode,                   DbType.String);
            p.Add("@SearchType",                    req.SearchType,                   DbType.String);
            p.Add("@IsMetaSearch",                  req.IsMetaSearch,                 DbType.Boolean);
            p.Add("@IATABranchId",                  req.IATABranchId,                 DbType.Int32);
            p.Add("@HapId",                         req.HapId,                        DbType.Int32);
            p.Add("@MetaType",                      req.MetaType,                     DbType.Int32);
            p.Add("@TotalDiscount",                 req.TotalDiscount,                DbType.String);
            // Fixed to false here, as @IsDelete is below, so Save always sends both flags as false
            // whatever the request holds.
            p.Add("@Disable",                       false,                            DbType.Boolean);
            p.Add("@AirlineCode",                   req.AirlineCode,                  DbType.String);
            p.Add("@SourceCountry",                 req.SourceCountry,                DbType.String);
            p.Add("@DestCountry",                   req.DestCountry,                  DbType.String);
            p.Add("@IsSourceExcluded",              req.IsSourceExcluded,             DbType.Boolean);
            p.Add("@IsDestExcluded",                req.IsDestExcluded,               DbType.Boolean);
            p.Add("@IsSourceAllAirport",            req.IsSourceAllAirport,           DbType.Boolean);
            p.Add("@IsDestAllAirport",              req.IsDestAllAirport,             DbType.Boolean);
            p.Add("@PreferredAirlines",             req.PreferredAirlines,            DbType.String);
            // For example, DiscountId 42 sends 1, while 0 or any negative id sends 0, so only a
            // positive id is flagged as an edit.
            p.Add("@IsEdit",                        req.DiscountId > 0 ? 1 : 0,       DbType.Int32);
            p.Add("@ApplyTotalAmount",              req.ApplyTotalAmount,             DbType.Boolean);
            p.Add("@SubTransactionTypeId",          req.SubTransactionTypeId,         DbType.Int32);
            p.Add("@IsAllCountrySource",            req.IsAllCountrySource,           DbType.Boolean);
            p.Add("@IsAllCountryDestination",       req.IsAllCountryDestination,      DbType.Boolean);
            // Both RBD settings are always sent as 0, as is @FlightNumDiscountApplyOn further
            // down; the request has no say in them.
            p.Add("@RBDUsageType",                  0,                                DbType.Int32);
            p.Add("@RBDApplyOn",                    0,                                DbType.Int32);
            p.Add("@DiscountApplicableFrom",        req.DiscountApplicableFrom,       DbType.DateTime);
            p.Add("@DiscountApplicableTo",          req.DiscountApplicableTo,         DbType.DateTime);
            p.Add("@TravelDateFrom",                req.TravelDateFrom,               DbType.DateTime);
            p.Add("@TravelDateTo",                  req.TravelDateTo,                 DbType.DateTime);
            // This parameter is typed as Int64, unlike the other numeric settings, which go as
            // Int32 or Decimal.
            p.Add("@TravelBookingDateDiffinMins",   req.TravelBookingDateDiffinMins,  DbType.Int64);
            p.Add("@FlightNumDiscountApplyOn",      0,                                DbType.Int32);
            p.Add("@MaxApplicableDiscount",         req.MaxApplicableDiscount,        DbType.Decimal);
            p.Add("@MaxApplicablePerPersonDiscount",req.MaxApplicablePerPersonDiscount,DbType.Decimal);
            p.Add("@MinTransactionAmount",          req.MinTransactionAmount,         DbType.Decimal);
            p.Add("@MinTransactionPerRoomNightAmount", req.MinTransactionPerRoomNightAmount, DbType.Decimal);
            // A null user name becomes an empty string rather than NULL.
            p.Add("@UserName",                      userName ?? string.Empty,         DbType.String);
            p.Add("@IsDelete",                      false,                            DbType.Boolean);
            p.Add("@SalesChanel",                   req.SalesChanel,                  DbType.String);
            p.Add("@SalesGroup",                    req.SalesGroup,                   DbType.String);
            p.Add("@IsDomesticOrIn",                req.IsDomesticOrIn,               DbType.String);
            p.Add("@PaxType",                       req.PaxType,                      DbType.String);
            p.Add("@IsPromotion",                   req.IsPromotion,                  DbType.Boolean);
            p.Add("@PromotionText",                 req.PromotionText,                DbType.String);
            p.Add("@DestAirport",                   req.DestAirport,                  DbType.String);

            var result = await conn.ExecuteScalarAsync<object>(
                "SaveDestinationByDiscount", p,
                commandType: CommandType.StoredProcedure);

            // Convert.ToInt32 turns a numeric scalar such as decimal 15 into 15. It throws
            // OverflowException for a value outside the Int32 range and FormatException for a
            // non-numeric string.
            return result == null ? 0 : Convert.ToInt32(result);
        }

        public async Task<int> ToggleActive(int discountId)
        {
            using var conn = _cf.Create();
            // The anonymous object's id property becomes the procedure's single @id parameter.
            var p = new { id = discountId };
            // ExecuteAsync returns the row count reported by the command, so the result depends on
            // how the procedure reports affected rows.
            return await conn.ExecuteAsync(
                "ToggleDestinationWiseDiscountActive", p,
                commandType: CommandType.StoredProcedure);
        }

        public async Task<int> SoftDelete(int discountId)
        {
            using var conn = _cf.Create();
            var p = new { id = discountId };
            // Same single @id shape and row-count result as ToggleActive; the rule is identified
            // only by id, with no user name or timestamp sent.
            return await conn.ExecuteAsync(
                "SoftDeleteDestinationWiseDiscount", p,
                commandType: CommandType.StoredProcedure);
        }
    }
}
