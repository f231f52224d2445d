/*
 * Reads, saves and deletes the detail rows that hang off one transfer master record by calling one
 * stored procedure per operation through Dapper. Every method follows the same pattern: take a
 * fresh connection from the injected factory, build named parameters with explicit database types,
 * run the procedure and turn its result into a return value. Reads are keyed by the master id and
 * let a query failure reach the caller. Saves return the id found in the procedure's first
 * result column, and deletes return the affected-row count. Price rows alone come back untyped and
 * are built by MapPrice; the only state kept across calls is the factory, so the methods can be
 * called in any order.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Repository.TransferTabs
{
    /// <summary>
    /// Repository for the Transfers details tabs —
    ///   • Routes &amp; Prices             (ITransferRoute / ITransferPrice)
    ///   • Supplements / Cancellations /
    ///     Stop-Sales / Images             (ITransferSupplement / ITransferCancellation /
    ///                                      ITransferStopSales / ITransferImages)
    ///   • Waiting Charges                 (ITransferWaitingCharge)
    /// </summary>
    public class TransferTabsRepository : ITransferTabsRepository
    {
        /// <summary>
        /// The only shared state; every method asks it for its own connection, so concurrent calls
        /// on one repository instance never share a connection.
        /// </summary>
        private readonly IDbConnectionFactory _connFactory;

        /// <summary>
        /// The factory is stored without a null check, so a null factory only surfaces as a
        /// NullReferenceException on the first method call.
        /// </summary>
        public TransferTabsRepository(IDbConnectionFactory cf)
        {
            _connFactory = cf;
        }

        // ── Routes ─────────────────────────────────────────────────────

        public async Task<List<TransferRouteDTO>> GetRoutes(long transferMasterId, bool onlyActive)
        {
            // The using declaration disposes the connection when the method exits, which in these
            // async methods is after the awaited procedure call has finished.
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            // The row id is always sent as 0, so this method cannot ask for a single route; what a
            // 0 id selects is decided inside the procedure.
            param.Add("@ITransferRouteId", 0L, DbType.Int64);
            // Passed through unchanged; which rows count as active is the procedure's rule, not
            // this code's.
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);

            // Any exception thrown by the query call is caught and rethrown, so a caller can tell
            // a failed query from a master id with no routes.
            // The save and delete methods have no such catch and let exceptions reach the caller.
            try
            {
                var list = await conn.QueryAsync<TransferRouteDTO>(
                    "GetITransferRoute", param, commandType: CommandType.StoredProcedure);
                // Materialises the rows into the concrete List the signature promises, so callers
                // can index and add to it.
                return list.ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Every editable column is sent together with the route id, and the id the procedure
        /// reports comes back to the caller.
        /// </summary>
        public async Task<long> SaveRoute(TransferRouteDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferRouteId", dto.ITransferRouteId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@RouteName", dto.RouteName, DbType.String);
            param.Add("@RouteCode", dto.RouteCode, DbType.String);
            param.Add("@FromCityId", dto.FromCityId, DbType.Int64);
            param.Add("@ToCityId", dto.ToCityId, DbType.Int64);
            param.Add("@DistanceKm", dto.DistanceKm, DbType.Decimal);
            param.Add("@Duration", dto.Duration, DbType.Int32);

            // ExecuteScalarAsync returns the first column of the first row the procedure produces,
            // or null when it produces no row at all.
            var id = await conn.ExecuteScalarAsync<object>("SaveITransferRoute", param,
                commandType: CommandType.StoredProcedure);
            // Convert.ToInt64 accepts any numeric column type, so a decimal 57 from the procedure
            // returns 57, and a null result returns 0. A value that is not numeric or does not fit
            // in a long throws here, and that exception reaches the caller.
            return id == null ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// The flag goes to the procedure unchanged. The int returned is the row count SQL Server
        /// reports for the call, which can be -1 if the procedure turns row counting off, so
        /// callers should not treat it as a strict success check.
        /// </summary>
        public async Task<int> DeleteRoute(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferRouteId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransferRoute", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Prices ─────────────────────────────────────────────────────

        public async Task<List<TransferPriceDTO>> GetPrices(long transferMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            // As with routes, the row id is fixed at 0 and the result depends only on the master
            // id and the active flag.
            param.Add("@ITransferPriceId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);

            try
            {
                // Unlike the other reads, this one uses Dapper's untyped query, so each row
                // arrives as a dynamic object rather than being bound straight to the DTO.
                var rows = await conn.QueryAsync(
                    "GetITransferPrice", param, commandType: CommandType.StoredProcedure);
                // Dapper's dynamic rows implement IDictionary<string, object>, which is what makes
                // this cast work. MapPrice then fills the DTO by column name and accepts either of
                // two column names for the vehicle. Example: a row with VehicleMasterId 0 and
                // TransferVehicleMasterId 12 yields vehicle id 12. A null VehicleName falls back
                // to TransferVehicleName. IsActive is read here although SavePrice never sends it.
                return rows.Cast<IDictionary<string, object>>().Select(MapPrice).ToList();
            }
            catch
            {
                throw;
            }
        }

        public async Task<long> SavePrice(TransferPriceDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            // An exception from this call, as from GetPrices, reaches the caller.
            param.Add("@ITransferPriceId", dto.ITransferPriceId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@ITransferRouteId", dto.ITransferRouteId, DbType.Int64);
            param.Add("@VehicleMasterId", dto.VehicleMasterId, DbType.Int64);
            param.Add("@FromDate", dto.FromDate, DbType.DateTime);
            param.Add("@ToDate", dto.ToDate, DbType.DateTime);
            param.Add("@BaseFare", dto.BaseFare, DbType.Decimal);
            // The per-pax flag and all three per-pax prices are always sent alongside BaseFare,
            // whatever the flag's value. Which of them applies is decided outside this method.
            param.Add("@IsPricePerPax", dto.IsPricePerPax, DbType.Boolean);
            param.Add("@AdultPrice", dto.AdultPrice, DbType.Decimal);
            param.Add("@ChildPrice", dto.ChildPrice, DbType.Decimal);
            param.Add("@InfantPrice", dto.InfantPrice, DbType.Decimal);

            var id = await conn.ExecuteScalarAsync<object>("SaveITransferPrice", param,
                commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }

        public async Task<int> DeletePrice(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferPriceId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransferPrice", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Supplements ────────────────────────────────────────────────

        public async Task<List<TransferSupplementDTO>> GetSupplements(long transferMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            // Same read pattern as routes: a fixed 0 row id, the caller's active flag, and the
            // failure passed on.
            param.Add("@ITransferSupplementId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);

            try
            {
                var list = await conn.QueryAsync<TransferSupplementDTO>(
                    "GetITransferSupplement", param, commandType: CommandType.StoredProcedure);
                return list.ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The supplement id, names, amount and RateType go to the procedure unchanged. Nothing
        /// here interprets RateType or checks the amount.
        /// </summary>
        public async Task<long> SaveSupplement(TransferSupplementDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferSupplementId", dto.ITransferSupplementId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@SupplementName", dto.SupplementName, DbType.String);
            param.Add("@SupplementNameAr", dto.SupplementNameAr, DbType.String);
            param.Add("@Amount", dto.Amount, DbType.Decimal);
            param.Add("@RateType", dto.RateType, DbType.Int32);

            var id = await conn.ExecuteScalarAsync<object>("SaveITransferSupplement", param,
                commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }

        public async Task<int> DeleteSupplement(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferSupplementId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransferSupplement", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Stop Sales ─────────────────────────────────────────────────

        public async Task<List<TransferStopSalesDTO>> GetStopSales(long transferMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            // Stop-sale periods are read the same way as the other tabs: keyed by the master id,
            // with 0 for the row id.
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            param.Add("@ITransferStopSalesId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);

            try
            {
                var list = await conn.QueryAsync<TransferStopSalesDTO>(
                    "GetITransferStopSales", param, commandType: CommandType.StoredProcedure);
                return list.ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The two dates are sent exactly as given. This method does not check that FromDate is not
        /// after ToDate, so any ordering rule has to come from the procedure or from the caller.
        /// </summary>
        public async Task<long> SaveStopSales(TransferStopSalesDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferStopSalesId", dto.ITransferStopSalesId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@FromDate", dto.FromDate, DbType.DateTime);
            param.Add("@ToDate", dto.ToDate, DbType.DateTime);

            var id = await conn.ExecuteScalarAsync<object>("SaveITransferStopSales", param,
                commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// Same soft-or-hard delete call as the other tabs, returning the reported row count.
        /// </summary>
        public async Task<int> DeleteStopSales(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferStopSalesId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransferStopSales", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Cancellations ──────────────────────────────────────────────

        public async Task<List<TransferCancellationDTO>> GetCancellations(long transferMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            // Cancellation rules are read by master id with a 0 row id and the caller's active
            // flag.
            param.Add("@ITransferCancellationId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);

            try
            {
                var list = await conn.QueryAsync<TransferCancellationDTO>(
                    "GetITransferCancellation", param, commandType: CommandType.StoredProcedure);
                return list.ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Days, CancellationRate and RateType are forwarded without conversion. How a rate
        /// combines with its type and day count is not worked out in this repository.
        /// </summary>
        public async Task<long> SaveCancellation(TransferCancellationDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferCancellationId", dto.ITransferCancellationId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@Days", dto.Days, DbType.Int32);
            param.Add("@Description", dto.Description, DbType.String);
            param.Add("@DescriptionAr", dto.DescriptionAr, DbType.String);
            param.Add("@CancellationRate", dto.CancellationRate, DbType.Decimal);
            param.Add("@RateType", dto.RateType, DbType.Int32);

            var id = await conn.ExecuteScalarAsync<object>("SaveITransferCancellation", param,
                commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }

        public async Task<int> DeleteCancellation(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferCancellationId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransferCancellation", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Images ─────────────────────────────────────────────────────

        public async Task<List<TransferImageDTO>> GetImages(long transferMasterId)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            // Images take no active flag. Only the master id and a 0 image id are sent, so the
            // procedure decides whether disabled images are included.
            param.Add("@ITransferImagesId", 0L, DbType.Int64);

            try
            {
                var list = await conn.QueryAsync<TransferImageDTO>(
                    "GetITransferImages", param, commandType: CommandType.StoredProcedure);
                return list.ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Image is sent as a string parameter. The repository neither loads nor validates its
        /// content, so whatever text the caller put in the DTO is what gets stored.
        /// </summary>
        public async Task<long> SaveImage(TransferImageDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferImagesId", dto.ITransferImagesId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@Name", dto.Name, DbType.String);
            param.Add("@NameAr", dto.NameAr, DbType.String);
            param.Add("@Image", dto.Image, DbType.String);

            var id = await conn.ExecuteScalarAsync<object>("SaveITransferImages", param,
                commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// Unlike the other deletes, this one has no onlyDisable parameter, so callers cannot
        /// request a soft disable for images through it.
        /// </summary>
        public async Task<int> DeleteImage(long id)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferImagesId", id, DbType.Int64);
            return await conn.ExecuteAsync("DeleteITransferImage", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Waiting Charges ────────────────────────────────────────────

        public async Task<List<TransferWaitingChargeDTO>> GetWaitingCharges(long transferMasterId, bool onlyActive)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferMasterId", transferMasterId, DbType.Int64);
            // Waiting charges follow the same read pattern: a 0 row id, the master id and the
            // active flag.
            param.Add("@ITransferWaitingChargeId", 0L, DbType.Int64);
            param.Add("@isOnlyActive", onlyActive, DbType.Boolean);

            try
            {
                var list = await conn.QueryAsync<TransferWaitingChargeDTO>(
                    "GetITransferWaitingCharge", param, commandType: CommandType.StoredProcedure);
                return list.ToList();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each charge covers a minute band from FromMinutes to ToMinutes. The bounds are sent as
        /// given, with no check here for reversed or overlapping bands.
        /// </summary>
        public async Task<long> SaveWaitingCharge(TransferWaitingChargeDTO dto)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferWaitingChargeId", dto.ITransferWaitingChargeId, DbType.Int64);
            param.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
            param.Add("@FromMinutes", dto.FromMinutes, DbType.Int32);
            param.Add("@ToMinutes", dto.ToMinutes, DbType.Int32);
            param.Add("@Charge", dto.Charge, DbType.Decimal);

            var id = await conn.ExecuteScalarAsync<object>("SaveITransferWaitingCharge", param,
                commandType: CommandType.StoredProcedure);
            // As with every other save, 0 comes back only when the procedure returned no value.
            return id == null ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// The onlyDisable flag is forwarded to the procedure, and the reported affected-row count
        /// is returned, as for routes and prices.
        /// </summary>
        public async Task<int> DeleteWaitingCharge(long id, bool onlyDisable)
        {
            using var conn = _connFactory.Create();
            var param = new DynamicParameters();
            param.Add("@ITransferWaitingChargeId", id, DbType.Int64);
            param.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransferWaitingCharge", param,
                commandType: CommandType.StoredProcedure);
        }

        // ── Map ────────────────────────────────────────────────────────

        private static TransferPriceDTO MapPrice(IDictionary<string, object> d) => new TransferPriceDTO
        {
            ITransferPriceId = RowAccess.GetLong(d, "ITransferPriceId"),
            ITransferMasterId = RowAccess.GetLong(d, "ITransferMasterId"),
            ITransferRouteId = RowAccess.GetLong(d, "ITransferRouteId"),
            VehicleMasterId = RowAccess.GetLong(d, "VehicleMasterId") != 0
                              ? RowAccess.GetLong(d, "VehicleMasterId")
                              : RowAccess.GetLong(d, "TransferVehicleMasterId"),
            VehicleName = RowAccess.GetString(d, "VehicleName")
                          ?? RowAccess.GetString(d, "TransferVehicleName"),
            FromDate = RowAccess.GetDateTime(d, "FromDate"),
            ToDate = RowAccess.GetDateTime(d, "ToDate"),
            BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
            AdultPrice = RowAccess.GetDecimal(d, "AdultPrice"),
            ChildPrice = RowAccess.GetDecimal(d, "ChildPrice"),
            InfantPrice = RowAccess.GetDecimal(d, "InfantPrice"),
            IsPricePerPax = RowAccess.GetBool(d, "IsPricePerPax"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };
    }
}
