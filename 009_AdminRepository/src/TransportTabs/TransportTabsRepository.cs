/*
 * Maps the transport inventory's sub-tabs onto stored procedures, using one short-lived connection
 * per call from the injected factory. Each tab follows the same pattern. A Get method reads rows
 * for a master id. A Save method sends every DTO field as a typed parameter and returns what the
 * command reports. A Delete method passes the row id with a flag that chooses between disabling
 * and removing. Most reads come back as untyped Dapper rows and pass through private mappers that
 * pick columns by name, so result column names, not parameter names, decide what lands in each
 * DTO. Itineraries are the one nested case: reading loads each header's legs with a further call,
 * and saving writes the header and its legs inside one transaction.
 */
using Admin.DataTypes;
using Admin.DataTypes.Filters;
using Admin.DTO;
using Admin.DTO.Filters;
using Admin.Repository.Connection;
using Admin.Repository.InventoryMaster;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Admin.Repository.TransportTabs
{
    // Transport inventory sub-tab repository (Cancellations | Modalities | Stop Sales | Prices | Itinerary).
    public class TransportTabsRepository : ITransportTabsRepository
    {
        /// <summary>
        /// Factory for new connections. No connection is kept on the instance, so every method
        /// creates, uses and disposes its own, and calls never share a connection or a transaction.
        /// </summary>
        private readonly IDbConnectionFactory _db;

        /// <summary>
        /// Stores the factory as given; a null factory only fails when a method first calls Create.
        /// </summary>
        public TransportTabsRepository(IDbConnectionFactory cf)
        {
            _db = cf;
        }

        // ---------------- CANCELLATIONS ----------------
        public async Task<List<TransportCancellationDTO>> GetCancellations(long transportMasterId, bool onlyActive)
        {
            // using var keeps the connection until the method returns, which is after Dapper's
            // default buffered query has read all its rows.
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", transportMasterId, DbType.Int64);
            // The per-row id is always sent as 0 here; only the master id and the active flag vary
            // between calls.
            p.Add("@TransportCancellationId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // Unlike the other tabs, cancellations map straight into the DTO through Dapper's name
            // matching. A result column fills a property only if the names match; unmatched
            // columns are ignored and unmatched properties keep their defaults.
            return (await conn.QueryAsync<TransportCancellationDTO>("GetInventoryTransportCancellation", p, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Uses ExecuteAsync, so the value returned is the affected-row count the provider reports,
        /// widened from int; it is not read from any result set.
        /// </summary>
        public async Task<long> SaveCancellation(TransportCancellationDTO dto)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportCancellationId", dto.TransportCancellationId, DbType.Int64);
            p.Add("@TransportMasterId", dto.TransportMasterId, DbType.Int64);
            p.Add("@FareRule", dto.FareRule, DbType.String);
            p.Add("@FareType", dto.FareType, DbType.Int32);
            return await conn.ExecuteAsync("SaveTransportCancellation", p, commandType: CommandType.StoredProcedure);
        }

        public async Task<int> DeleteCancellation(long id, bool onlyDisable)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportCancellationId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteInventoryTransportCancellation", p, commandType: CommandType.StoredProcedure);
        }

        // ---------------- MODALITIES ----------------
        public async Task<List<TransportModalityDTO>> GetModalities(long transportMasterId, bool onlyActive)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", transportMasterId, DbType.Int64);
            p.Add("@TransportModalityId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // Non-generic QueryAsync yields Dapper row objects, which implement
            // IDictionary<string, object>. That makes the cast succeed and lets MapModality look
            // columns up by name.
            var rows = await conn.QueryAsync("GetTransportModality", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(MapModality).ToList();
        }

        public async Task<long> SaveModality(TransportModalityDTO dto)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", dto.TransportMasterId, DbType.Int64);
            p.Add("@TransportModalityId", dto.TransportModalityId, DbType.Int64);
            p.Add("@ModalityName", dto.Name, DbType.String);
            p.Add("@ModalityNameAr", dto.NameAr, DbType.String);
            p.Add("@ModalityCode", dto.ModalityCode, DbType.String);
            p.Add("@CabinClassCode", dto.CabinClass, DbType.String);
            p.Add("@Stock", dto.Stock, DbType.Int32);
            p.Add("@CheckInBaggageAllow", dto.CheckInBaggageAllow, DbType.String);
            p.Add("@CheckInBaggageType", dto.CheckInBaggageType, DbType.Int32);
            p.Add("@CabinBaggageType", dto.CabinBaggageType, DbType.Int32);
            p.Add("@CabinBaggageAllow", dto.CabinBaggageAllow, DbType.String);
            p.Add("@isActive", dto.IsActive, DbType.Boolean);
            p.Add("@OnRequest", dto.OnRequest, DbType.Boolean);
            var retVal = await conn.ExecuteScalarAsync("SaveTransportModality", p, commandType: CommandType.StoredProcedure);
            // ExecuteScalarAsync takes the first column of the first row. No row gives null and so
            // 0, while a numeric result such as decimal 42 is converted to 42L.
            return retVal == null ? 0 : Convert.ToInt64(retVal);
        }

        /// <summary>
        /// Same shape as DeleteCancellation, run against the modality procedure; the int is
        /// whatever row count the command reports.
        /// </summary>
        public async Task<int> DeleteModality(long id, bool onlyDisable)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportModalityId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteTransportModality", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Builds a modality from one row: column ModalityName fills Name and CabinClassCode fills
        /// CabinClass. A column rename in the procedure has to be mirrored in these keys.
        /// </summary>
        private static TransportModalityDTO MapModality(IDictionary<string, object> d) => new()
        {
            TransportMasterId = RowAccess.GetLong(d, "TransportMasterId"),
            TransportModalityId = RowAccess.GetLong(d, "TransportModalityId"),
            Name = RowAccess.GetString(d, "ModalityName"),
            NameAr = RowAccess.GetString(d, "ModalityNameAr"),
            ModalityCode = RowAccess.GetString(d, "ModalityCode"),
            CabinClass = RowAccess.GetString(d, "CabinClassCode"),
            CheckInBaggageAllow = RowAccess.GetString(d, "CheckInBaggageAllow"),
            CabinBaggageAllow = RowAccess.GetString(d, "CabinBaggageAllow"),
            Stock = RowAccess.GetInt(d, "Stock"),
            CabinBaggageType = RowAccess.GetInt(d, "CabinBaggageType"),
            CheckInBaggageType = RowAccess.GetInt(d, "CheckInBaggageType"),
            IsActive = RowAccess.GetBool(d, "isActive"),
            OnRequest = RowAccess.GetBool(d, "OnRequest"),
        };

        // ---------------- STOP SALES ----------------
        public async Task<List<TransportStopSalesDTO>> GetStopSales(long transportMasterId, bool onlyActive)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", transportMasterId, DbType.Int64);
            p.Add("@TransportStopSalesId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var rows = await conn.QueryAsync("GetTransportStopSales", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(MapStopSales).ToList();
        }

        public async Task<long> SaveStopSales(TransportStopSalesDTO dto)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportStopSalesId", dto.TransportStopSalesId, DbType.Int64);
            p.Add("@TransportMasterId", dto.TransportMasterId, DbType.Int64);
            p.Add("@TransportModalityId", dto.TransportModalityId, DbType.Int64);
            // Both dates go as DbType.DateTime. The repository does not compare them, so From and
            // To reach the procedure in whatever order the caller set.
            p.Add("@StopSalesFrom", dto.StopSalesFrom, DbType.DateTime);
            p.Add("@StopSalesTo", dto.StopSalesTo, DbType.DateTime);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            var retVal = await conn.ExecuteScalarAsync("SaveTransportStopSales", p, commandType: CommandType.StoredProcedure);
            // Same scalar-to-id conversion as SaveModality: a missing row yields 0.
            return retVal == null ? 0 : Convert.ToInt64(retVal);
        }

        public async Task<int> DeleteStopSales(long id, bool onlyDisable)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportStopSalesId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteTransportStopSales", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Stop-sale rows carry the modality's display name in column ModalityName, which is copied
        /// into TransportModalityText. Dates go through GetDateTimeOrMin, as in the price and
        /// itinerary header mappers.
        /// </summary>
        private static TransportStopSalesDTO MapStopSales(IDictionary<string, object> d) => new()
        {
            TransportStopSalesId = RowAccess.GetLong(d, "TransportStopSalesId"),
            TransportMasterId = RowAccess.GetLong(d, "TransportMasterId"),
            TransportModalityId = RowAccess.GetLong(d, "TransportModalityId"),
            TransportModalityText = RowAccess.GetString(d, "ModalityName"),
            StopSalesFrom = RowAccess.GetDateTimeOrMin(d, "StopSalesFrom"),
            StopSalesTo = RowAccess.GetDateTimeOrMin(d, "StopSalesTo"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };

        // ---------------- PRICES ----------------
        public async Task<List<TransportPriceDTO>> GetPrices(long transportMasterId, bool onlyActive)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", transportMasterId, DbType.Int64);
            p.Add("@TransportPriceId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var rows = await conn.QueryAsync("GetTransportPrice", p, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(MapPrice).ToList();
        }

        /// <summary>
        /// Sends every age band, fare and tax for one modality and date range. Money values go as
        /// DbType.Decimal, and the first scalar returned becomes the id, or 0 when there is no row.
        /// </summary>
        public async Task<long> SavePrice(TransportPriceDTO dto)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", dto.TransportMasterId, DbType.Int64);
            p.Add("@TransportPriceId", dto.TransportPriceId, DbType.Int64);
            p.Add("@ChildAgeRangeMin", dto.ChildAgeRangeMin, DbType.Int32);
            p.Add("@ChildAgeRangeMax", dto.ChildAgeRangeMax, DbType.Int32);
            p.Add("@InfantAgeRangeMin", dto.InfantAgeRangeMin, DbType.Int32);
            p.Add("@InfantAgeRangeMax", dto.InfantAgeRangeMax, DbType.Int32);
            p.Add("@TransportModalityId", dto.TransportModalityId, DbType.Int64);
            p.Add("@PricesFromdate", dto.PricesFromdate, DbType.DateTime);
            p.Add("@PricesTodate", dto.PricesTodate, DbType.DateTime);
            p.Add("@OperationalDays", dto.OperationalDays, DbType.String);
            p.Add("@IsBulkBooking", dto.IsBulkBooking, DbType.Boolean);
            p.Add("@BulkBookTax", dto.BulkBookTax, DbType.Decimal);
            p.Add("@BulkBookBaseFare", dto.BulkBookBaseFare, DbType.Decimal);
            p.Add("@AdultBaseFare", dto.AdultBaseFare, DbType.Decimal);
            p.Add("@ChildBaseFare", dto.ChildBaseFare, DbType.Decimal);
            p.Add("@InfantBaseFare", dto.InfantBaseFare, DbType.Decimal);
            p.Add("@AdultTax", dto.AdultTax, DbType.Decimal);
            p.Add("@ChildTax", dto.ChildTax, DbType.Decimal);
            p.Add("@InfantTax", dto.InfantTax, DbType.Decimal);
            var retVal = await conn.ExecuteScalarAsync("SaveTransportPrice", p, commandType: CommandType.StoredProcedure);
            return retVal == null ? 0 : Convert.ToInt64(retVal);
        }

        public async Task<int> DeletePrice(long id, bool onlyDisable)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportPriceId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteTransportPrice", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Column names here differ from the save parameters: the modality id arrives as ModalityId
        /// and the dates as PriceFromDate and PriceToDate, not PricesFromdate and PricesTodate.
        /// These keys must follow the procedure's result set rather than the Save method.
        /// </summary>
        private static TransportPriceDTO MapPrice(IDictionary<string, object> d) => new()
        {
            TransportPriceId = RowAccess.GetLong(d, "TransportPriceId"),
            TransportMasterId = RowAccess.GetLong(d, "TransportMasterId"),
            TransportModalityId = RowAccess.GetLong(d, "ModalityId"),
            TransportModalityText = RowAccess.GetString(d, "ModalityName"),
            PricesFromdate = RowAccess.GetDateTimeOrMin(d, "PriceFromDate"),
            PricesTodate = RowAccess.GetDateTimeOrMin(d, "PriceToDate"),
            OperationalDays = RowAccess.GetString(d, "OperationalDays"),
            IsBulkBooking = RowAccess.GetBool(d, "IsBulkBooking"),
            BulkBookTax = RowAccess.GetDecimal(d, "BulkBookTax"),
            BulkBookBaseFare = RowAccess.GetDecimal(d, "BulkBookBaseFare"),
            AdultBaseFare = RowAccess.GetDecimal(d, "AdultBaseFare"),
            ChildBaseFare = RowAccess.GetDecimal(d, "ChildBaseFare"),
            InfantBaseFare = RowAccess.GetDecimal(d, "InfantBaseFare"),
            AdultTax = RowAccess.GetDecimal(d, "AdultTax"),
            ChildTax = RowAccess.GetDecimal(d, "ChildTax"),
            InfantTax = RowAccess.GetDecimal(d, "InfantTax"),
            ChildAgeRangeMin = RowAccess.GetInt(d, "ChildAgeRangeMin"),
            ChildAgeRangeMax = RowAccess.GetInt(d, "ChildAgeRangeMax"),
            InfantAgeRangeMin = RowAccess.GetInt(d, "InfantAgeRangeMin"),
            InfantAgeRangeMax = RowAccess.GetInt(d, "InfantAgeRangeMax"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };

        // ---------------- ITINERARY ----------------
        public async Task<List<TransportItineraryDTO>> GetItineraries(long transportMasterId, bool onlyActive)
        {
            // Loads the headers first, then fills each header's legs through GetItineraryDetails.
            // For n headers that is 1 + n procedure calls, each on its own connection, while this
            // method's connection object is kept until return.
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportMasterId", transportMasterId, DbType.Int64);
            p.Add("@TransportIternaryId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            var rows = await conn.QueryAsync("GetInventoryTransportItinerary", p, commandType: CommandType.StoredProcedure);
            var list = rows.Cast<IDictionary<string, object>>().Select(MapItinerary).ToList();
            // The calls are awaited one after another, so 10 headers mean 10 sequential detail
            // calls. A failing detail call yields an empty leg list instead of aborting the whole
            // read.
            foreach (var itn in list)
                itn.TransportItineraryDetails = await GetItineraryDetails(itn.TransportIternaryId);
            return list;
        }

        /// <summary>
        /// Loads the legs for one itinerary id; GetItineraries calls it once for every header it
        /// returns.
        /// </summary>
        public async Task<List<TransportItineraryDetailDTO>> GetItineraryDetails(long transportIternaryId)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportIternaryId", transportIternaryId, DbType.Int64);
            // Any exception from opening, querying or mapping is caught and becomes an empty list,
            // so callers cannot tell a failed read from an itinerary with no legs.
            try
            {
                var rows = await conn.QueryAsync("GetInventoryTransportItineraryDetails", p, commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(MapItineraryDetail).ToList();
            }
            catch { return new List<TransportItineraryDetailDTO>(); }
        }

        /// <summary>
        /// Writes the header and then every leg inside one transaction. Returns the id from the
        /// header procedure's first scalar, or 0 when it returns no row.
        /// </summary>
        public async Task<long> SaveItinerary(TransportItineraryDTO dto)
        {
            using var conn = _db.Create();
            // BeginTransaction needs an open connection, so the connection is opened here if the
            // factory did not already do so. The other methods leave opening to Dapper, which
            // opens a closed connection itself.
            if (conn.State != ConnectionState.Open)
                await conn.OpenAsync();
            // Every command below must pass this transaction. SqlClient refuses a command on a
            // connection with a pending local transaction if no transaction is assigned to it.
            using var trans = conn.BeginTransaction();
            try
            {
                var p = new DynamicParameters();
                p.Add("@TransportMasterId", dto.TransportMasterId, DbType.Int64);
                p.Add("@TransportIternaryId", dto.TransportIternaryId, DbType.Int64);
                p.Add("@TransportTravelType", dto.TransportTravelType, DbType.Int32);
                p.Add("@ItinararyStock", dto.ItinararyStock, DbType.Int32);
                p.Add("@FromDate", dto.FromDate, DbType.DateTime);
                p.Add("@ToDate", dto.ToDate, DbType.DateTime);
                p.Add("@DepartureLocation", dto.DepartureLocation, DbType.String);
                p.Add("@ArrivalLocation", dto.ArrivalLocation, DbType.String);
                p.Add("@Models", dto.Models, DbType.String);
                p.Add("@NumService", dto.NumService, DbType.String);
                p.Add("@AirlinePNR", dto.AirlinePNR, DbType.String);
                p.Add("@DepAirport", dto.JourneryDepAirport, DbType.String);
                p.Add("@ArrAirport", dto.JourneryArrAirport, DbType.String);
                p.Add("@IsActive", dto.IsActive, DbType.Boolean);
                var retVal = await conn.ExecuteScalarAsync("SaveTransportItinerary", p, transaction: trans, commandType: CommandType.StoredProcedure);
                long id = retVal == null ? 0 : Convert.ToInt64(retVal);
                // Legs are written only when the id is positive. A 0 or negative id skips them but
                // still commits whatever the header procedure did.
                if (id > 0)
                {
                    // A null TransportItineraryDetails throws here, which rolls the header back
                    // too; an empty list commits the header alone.
                    foreach (var d in dto.TransportItineraryDetails)
                    {
                        var q = new DynamicParameters();
                        // Each leg is tied to the id just returned, not to
                        // dto.TransportIternaryId, and carries no detail id of its own, so every
                        // leg in the DTO is sent on each save.
                        q.Add("@TransportIternaryId", id, DbType.Int64);
                        q.Add("@Airline", d.Airline, DbType.String);
                        q.Add("@FlightNo", d.FlightNo, DbType.String);
                        q.Add("@FlightClass", d.FlightClass, DbType.String);
                        q.Add("@TravelDirectionType", d.TravelDirectionType, DbType.Int32);
                        q.Add("@Duration", d.Duration, DbType.Int32);
                        q.Add("@DurationSecond", d.DurationSecond, DbType.Int32);
                        q.Add("@JourneyGroup", d.JourneyGroup, DbType.Int32);
                        q.Add("@PlusDays", d.PlusDays, DbType.Int32);
                        q.Add("@DepAirport", d.DepAirport, DbType.String);
                        q.Add("@DepDate", d.ItineraryDepartureDate, DbType.DateTime);
                        q.Add("@DepartureTime", d.DepartureTime, DbType.String);
                        q.Add("@DepartureTimeSecond", d.DepartureTimeSecond, DbType.String);
                        q.Add("@DepTerminal", d.DepTerminal, DbType.String);
                        q.Add("@ArrAirport", d.ArrAirport, DbType.String);
                        q.Add("@ArrDate", d.ItineraryArrivalDate, DbType.DateTime);
                        q.Add("@ArrivalTime", d.ArrivalTime, DbType.String);
                        q.Add("@ArrivalTimeSecond", d.ArrivalTimeSecond, DbType.String);
                        q.Add("@ArrivalTerminal", d.ArrivalTerminal, DbType.String);
                        q.Add("@DepStation", d.DepStation, DbType.String);
                        q.Add("@ArrStation", d.ArrStation, DbType.String);
                        // Legs are sent one at a time in list order. If any call throws, the catch
                        // rolls back the header and the earlier legs and rethrows the original
                        // exception.
                        await conn.ExecuteAsync("SaveTransportItineraryDetails", q, transaction: trans, commandType: CommandType.StoredProcedure);
                    }
                }
                // Commits only after the last leg, so the header and the legs sent with it become
                // durable together.
                trans.Commit();
                return id;
            }
            catch { trans.Rollback(); throw; }
        }

        /// <summary>
        /// Delete or disable keyed by the itinerary id; this method sends no leg ids of its own.
        /// </summary>
        public async Task<int> DeleteItinerary(long id, bool onlyDisable)
        {
            using var conn = _db.Create();
            var p = new DynamicParameters();
            p.Add("@TransportIternaryId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteInventoryTransportItinerary", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Maps one leg row. Its dates are read with GetDateTime rather than GetDateTimeOrMin as in
        /// MapItinerary, and columns DepDate and ArrDate fill ItineraryDepartureDate and
        /// ItineraryArrivalDate.
        /// </summary>
        private static TransportItineraryDetailDTO MapItineraryDetail(IDictionary<string, object> d) => new()
        {
            TransportItineraryDetailsId = RowAccess.GetLong(d, "TransportItineraryDetailsId"),
            TransportIternaryId = RowAccess.GetLong(d, "TransportIternaryId"),
            Airline = RowAccess.GetString(d, "Airline"),
            FlightNo = RowAccess.GetString(d, "FlightNo"),
            FlightClass = RowAccess.GetString(d, "FlightClass"),
            TravelDirectionType = RowAccess.GetInt(d, "TravelDirectionType"),
            Duration = RowAccess.GetInt(d, "Duration"),
            DurationSecond = RowAccess.GetInt(d, "DurationSecond"),
            JourneyGroup = RowAccess.GetInt(d, "JourneyGroup"),
            PlusDays = RowAccess.GetInt(d, "PlusDays"),
            DepAirport = RowAccess.GetString(d, "DepAirport"),
            ArrAirport = RowAccess.GetString(d, "ArrAirport"),
            DepStation = RowAccess.GetString(d, "DepStation"),
            ArrStation = RowAccess.GetString(d, "ArrStation"),
            ItineraryDepartureDate = RowAccess.GetDateTime(d, "DepDate"),
            ItineraryArrivalDate = RowAccess.GetDateTime(d, "ArrDate"),
            DepartureTime = RowAccess.GetInt(d, "DepartureTime"),
            DepartureTimeSecond = RowAccess.GetInt(d, "DepartureTimeSecond"),
            ArrivalTime = RowAccess.GetInt(d, "ArrivalTime"),
            ArrivalTimeSecond = RowAccess.GetInt(d, "ArrivalTimeSecond"),
            DepTerminal = RowAccess.GetString(d, "DepTerminal"),
            ArrivalTerminal = RowAccess.GetString(d, "ArrivalTerminal"),
        };

        /// <summary>
        /// Maps the header row only; TransportItineraryDetails is left for GetItineraries to fill.
        /// The journey airports come from columns DepAirport and ArrAirport into JourneryDepAirport
        /// and JourneryArrAirport.
        /// </summary>
        private static TransportItineraryDTO MapItinerary(IDictionary<string, object> d) => new()
        {
            TransportIternaryId = RowAccess.GetLong(d, "TransportIternaryId"),
            TransportMasterId = RowAccess.GetLong(d, "TransportMasterId"),
            TransportTravelType = RowAccess.GetInt(d, "TransportTravelType"),
            ItinararyStock = RowAccess.GetInt(d, "ItinararyStock"),
            FromDate = RowAccess.GetDateTimeOrMin(d, "FromDate"),
            ToDate = RowAccess.GetDateTimeOrMin(d, "ToDate"),
            DepartureLocation = RowAccess.GetString(d, "DepartureLocation"),
            ArrivalLocation = RowAccess.GetString(d, "ArrivalLocation"),
            Models = RowAccess.GetString(d, "Models"),
            NumService = RowAccess.GetString(d, "NumService"),
            AirlinePNR = RowAccess.GetString(d, "AirlinePNR"),
            JourneryDepAirport = RowAccess.GetString(d, "DepAirport"),
            JourneryArrAirport = RowAccess.GetString(d, "ArrAirport"),
            IsActive = RowAccess.GetBool(d, "IsActive"),
        };
    }
}
