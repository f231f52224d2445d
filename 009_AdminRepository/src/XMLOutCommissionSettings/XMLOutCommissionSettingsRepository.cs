    /*
     * Reads and writes per-agency commission settings and their booking-count ranges through
     * stored procedures, opening and disposing a connection per call. A single list procedure
     * serves three reads, chosen by @Flag: 0 returns every header, 1 returns one header, 2 returns
     * that header's ranges. GetById chains the second and third reads. Writes are split:
     * SaveHeader stores a header and returns its id, and InsertBookingRange stores one range row
     * keyed by a CommissionId. Every method catches its own exceptions, logs a warning and returns
     * an empty list, null or 0, so callers must check those values rather than expect exceptions.
     */
    using Admin.Repository.Connection;
    using Admin.DTO;
    using Dapper;
    using Microsoft.Extensions.Logging;

    namespace Admin.Repository.XMLOutCommissionSettings;

    public class XMLOutCommissionSettingsRepository : IXMLOutCommissionSettingsRepository
    {
        /// <summary>
        /// Gives a fresh connection per call, and nothing here holds a connection between methods.
        /// </summary>
        readonly IDbConnectionFactory df;
        readonly ILogger<XMLOutCommissionSettingsRepository> logger;

        public XMLOutCommissionSettingsRepository(IDbConnectionFactory cf, ILogger<XMLOutCommissionSettingsRepository> logger)
        {
            df = cf;
            this.logger = logger;
        }

        // EXEC SelectXMLOutCommissionList @Flag = 0 -> all commission headers.
        // Empty list on failure.
        public async Task<List<XMLOutCommissionSettingsDTO>> List()
        {
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                // Every call to this procedure passes both @Flag and @CommissionId. The full list
                // sends 0 as the id.
                p.Add("@Flag", 0, System.Data.DbType.Int32);
                p.Add("@CommissionId", 0L, System.Data.DbType.Int64);
                var rows = await conn.QueryAsync("SelectXMLOutCommissionList", p, commandType: System.Data.CommandType.StoredProcedure);
                // MapHeader copies the thirteen named columns. BranchName and AgencyName are read
                // here, but SaveHeader never sends them, only the two ids.
                return rows.Cast<IDictionary<string, object>>().Select(MapHeader).ToList();
            }
            catch (Exception x)
            {
                logger.LogWarning(x, "SelectXMLOutCommissionList (list) failed");
                return new List<XMLOutCommissionSettingsDTO>();
            }
        }

        // @Flag = 1 -> header for one commission id, then @Flag = 2 -> its booking ranges.
        // Null when not found.
        public async Task<XMLOutCommissionSettingsDTO?> GetById(long commissionId)
        {
            // Ids of zero or below return null without a database call.
            if (commissionId <= 0)
                return null;
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                p.Add("@Flag", 1, System.Data.DbType.Int32);
                p.Add("@CommissionId", commissionId, System.Data.DbType.Int64);
                var rows = await conn.QueryAsync("SelectXMLOutCommissionList", p, commandType: System.Data.CommandType.StoredProcedure);
                // If the procedure returns more than one row, only the first header is kept.
                var header = rows.Cast<IDictionary<string, object>>().Select(MapHeader).FirstOrDefault();
                if (header == null)
                    return null;
                // Ranges are fetched with the id read back from the row, not the argument, on a
                // second connection opened while the first is still in scope. GetBookingRanges
                // catches its own failures, so a range read error still returns the header, with
                // an empty range list instead of null.
                header.CommissionBookingRange = await GetBookingRanges(header.CommissionId);
                return header;
            }
            catch (Exception x)
            {
                logger.LogWarning(x, "SelectXMLOutCommissionList (byId) failed for Id={Id}", commissionId);
                return null;
            }
        }

        // EXEC SelectXMLOutCommissionList @Flag = 2, @CommissionId.
        public async Task<List<BookingRangeCommissionDTO>> GetBookingRanges(long commissionId)
        {
            // Ids of zero or below give an empty list. This looks the same as a header with no
            // ranges or a failed read.
            if (commissionId <= 0)
                return new List<BookingRangeCommissionDTO>();
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                p.Add("@Flag", 2, System.Data.DbType.Int32);
                p.Add("@CommissionId", commissionId, System.Data.DbType.Int64);
                var rows = await conn.QueryAsync("SelectXMLOutCommissionList", p, commandType: System.Data.CommandType.StoredProcedure);
                // MapRange reads the four range columns, and the list keeps the procedure's row
                // order.
                return rows.Cast<IDictionary<string, object>>().Select(MapRange).ToList();
            }
            catch (Exception x)
            {
                logger.LogWarning(x, "SelectXMLOutCommissionList (ranges) failed for Id={Id}", commissionId);
                return new List<BookingRangeCommissionDTO>();
            }
        }

        // EXEC SaveXMLOutCommissionSettings -> the returned CommissionId, 0 on failure.
        public async Task<long> SaveHeader(XMLOutCommissionSettingsDTO dto, bool isDisable)
        {
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                // The incoming CommissionId is passed as-is, and isDisable travels separately from
                // dto.IsActive, so both flags reach the procedure independently.
                p.Add("@CommissionId", dto.CommissionId, System.Data.DbType.Int64);
                p.Add("@IATABranchId", dto.IATABranchId, System.Data.DbType.Int32);
                p.Add("@AgencyId", dto.AgencyId, System.Data.DbType.Int32);
                p.Add("@EnableLookToBook", dto.EnableLookToBook, System.Data.DbType.Boolean);
                p.Add("@SearchBillingCycle", dto.SearchBillingCycle, System.Data.DbType.Int32);
                p.Add("@NoOfSearch", dto.NoOfSearch, System.Data.DbType.Int32);
                p.Add("@MinNoOfBookings", dto.MinNoOfBookings, System.Data.DbType.Int32);
                // PenaltyAmount is sent as Decimal, while MapHeader reads it back with GetDouble.
                p.Add("@PenaltyAmount", dto.PenaltyAmount, System.Data.DbType.Decimal);
                p.Add("@EnableBookingCharge", dto.EnableBookingCharge, System.Data.DbType.Boolean);
                p.Add("@BookingBillingCycle", dto.BookingBillingCycle, System.Data.DbType.Int32);
                p.Add("@IsActive", dto.IsActive, System.Data.DbType.Boolean);
                p.Add("@IsDisable", isDisable, System.Data.DbType.Boolean);
                // A null scalar and a caught failure both give 0, so 0 means no usable id. Ranges
                // are tied to a header only through CommissionId. A range stored with 0 would
                // never be read back by GetById or GetBookingRanges, because both reject ids of
                // zero or below.
                var id = await conn.ExecuteScalarAsync<long?>("SaveXMLOutCommissionSettings", p, commandType: System.Data.CommandType.StoredProcedure);
                return id ?? 0;
            }
            catch (Exception x)
            {
                logger.LogWarning(x, "SaveXMLOutCommissionSettings failed for Id={Id}", dto.CommissionId);
                return 0;
            }
        }

        // EXEC InsertBookingChargePriceRange -> rows affected, 0 on failure.
        public async Task<int> InsertBookingRange(BookingRangeCommissionDTO dto, bool editFlag)
        {
            // Each call stores a single range, and editFlag is forwarded unchanged as @EditFlag. A
            // failure returns 0, the same as a call that affected no row, so 0 alone does not show
            // which happened. To save several ranges, call this once per range with the header's
            // id set in each dto.
            try
            {
                using var conn = df.Create();
                var p = new DynamicParameters();
                p.Add("@CommissionId", dto.CommissionId, System.Data.DbType.Int64);
                p.Add("@BookingStartRange", dto.BookingStartRange, System.Data.DbType.Int32);
                p.Add("@BookingEndRange", dto.BookingEndRange, System.Data.DbType.Int32);
                p.Add("@CommissionAmount", dto.CommissionAmount, System.Data.DbType.Decimal);
                p.Add("@EditFlag", editFlag, System.Data.DbType.Boolean);
                return await conn.ExecuteAsync("InsertBookingChargePriceRange", p, commandType: System.Data.CommandType.StoredProcedure);
            }
            catch (Exception x)
            {
                logger.LogWarning(x, "InsertBookingChargePriceRange failed for CommissionId={Id}", dto.CommissionId);
                return 0;
            }
        }

        // SQL columns: CommissionId, IATABranchId, AgencyId, BranchName, AgencyName,
        // EnableLookToBook, SearchBillingCycle, NoOfSearch, MinNoOfBookings, PenaltyAmount,
        // EnableBookingCharge, BookingBillingCycle, IsActive.
        static XMLOutCommissionSettingsDTO MapHeader(IDictionary<string, object> d) => new()
        {
            CommissionId = RowAccess.GetLong(d, "CommissionId"),
            IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
            AgencyId = RowAccess.GetInt(d, "AgencyId"),
            BranchName = RowAccess.GetString(d, "BranchName"),
            AgencyName = RowAccess.GetString(d, "AgencyName"),
            EnableLookToBook = RowAccess.GetBool(d, "EnableLookToBook"),
            SearchBillingCycle = RowAccess.GetInt(d, "SearchBillingCycle"),
            NoOfSearch = RowAccess.GetInt(d, "NoOfSearch"),
            MinNoOfBookings = RowAccess.GetInt(d, "MinNoOfBookings"),
            PenaltyAmount = RowAccess.GetDouble(d, "PenaltyAmount"),
            EnableBookingCharge = RowAccess.GetBool(d, "EnableBookingCharge"),
            BookingBillingCycle = RowAccess.GetInt(d, "BookingBillingCycle"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        // SQL columns: CommissionId, BookingStartRange, BookingEndRange, CommissionAmount.
        static BookingRangeCommissionDTO MapRange(IDictionary<string, object> d) => new()
        {
            CommissionId = RowAccess.GetLong(d, "CommissionId"),
            BookingStartRange = RowAccess.GetInt(d, "BookingStartRange"),
            BookingEndRange = RowAccess.GetInt(d, "BookingEndRange"),
            CommissionAmount = RowAccess.GetDouble(d, "CommissionAmount")
        };
    }
