/*
 * Loads one train booking's details through six stored-procedure calls that run one after another.
 * Each call opens and disposes its own connection from the factory, and the results are combined
 * into a single TrainBookingDetailDTO. The header call must run first: it supplies the
 * TrainBookingId that the itinerary query needs, and the currency that the fare step may fill in.
 * Each section has its own try/catch that logs a warning and leaves that part of the DTO at its
 * initial value, so one failing procedure does not stop the rest. Dapper's dynamic rows are read
 * as dictionaries and mapped by static helpers, which accept alternate column names through
 * null-coalescing or nonzero fallbacks.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.TrainBooking;

/// <summary>
/// Keeps no state between calls beyond the two injected services; every GetDetail call builds its
/// own DTO and opens its own connections.
/// </summary>
public class TrainBookingRepository : ITrainBookingRepository
{
    /// <summary>
    /// Create is called once per section, and the using declaration disposes that connection when
    /// its try block ends, so a failed section never holds a connection open.
    /// </summary>
    private readonly IDbConnectionFactory _dbFactory;
    private readonly ILogger<TrainBookingRepository> _logger;

    public TrainBookingRepository(IDbConnectionFactory cf, ILogger<TrainBookingRepository> logger)
    {
        _dbFactory = cf;
        _logger = logger;
    }

    /// <summary>
    /// Errors from connecting, querying or mapping are caught section by section, so the method
    /// returns a DTO even if every procedure fails. transactionTypeId is passed only to the
    /// passenger query; MapHeader always sets 13 on the header.
    /// </summary>
    public async Task<TrainBookingDetailDTO> GetDetail(long transactionId, long transactionTypeDetailId, int transactionTypeId = (int)TransactionType.Rail)
    {
        var dto = new TrainBookingDetailDTO();
        // Stays 0 unless the header row exists and carries a TrainBookingId; 0 skips the itinerary
        // query entirely.
        long trainBookingId = 0;

        // --- Header: SelectTrainBookingTransactionDetailsOnID ---
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            // A positive type-detail id takes priority as the header key. With transactionId 500
            // and transactionTypeDetailId 0, the procedure receives 500; with
            // transactionTypeDetailId 77, it receives 77.
            p.Add("@TransactionId", transactionTypeDetailId > 0 ? transactionTypeDetailId : transactionId, System.Data.DbType.Int64);
            var r = await conn.QueryFirstOrDefaultAsync(
                "SelectTrainBookingTransactionDetailsOnID", p, commandType: System.Data.CommandType.StoredProcedure);
            // When no header row comes back, dto.Header keeps whatever the DTO set it to, and
            // trainBookingId stays 0.
            if (r != null)
            {
                IDictionary<string, object> d = r;
                dto.Header = MapHeader(d, transactionId, transactionTypeDetailId);
                // Read from the same raw row as MapHeader, so the local id and
                // Header.TrainBookingId always agree.
                trainBookingId = RowAccess.GetLong(d, "TrainBookingId");
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectTrainBookingTransactionDetailsOnID failed for TTD={Ttd}", transactionTypeDetailId); }

        // --- Itinerary / segments ---
        if (trainBookingId > 0)
        {
            // Runs only when the header yielded a positive booking id; otherwise Itinerary keeps
            // its initial value and nothing is logged.
            try
            {
                using var conn = _dbFactory.Create();
                var p = new DynamicParameters();
                p.Add("@TrainBookingId ", trainBookingId, System.Data.DbType.Int64); // note trailing space
                var rows = (await conn.QueryAsync(
                    "SelectTrainItenaryDetailOnBookingID", p, commandType: System.Data.CommandType.StoredProcedure)).ToList();
                // One segment per returned row, in the order the procedure returns them; an empty
                // result gives an empty list.
                dto.Itinerary = rows.Select(r => { IDictionary<string, object> d = r; return MapSegment(d); }).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectTrainItenaryDetailOnBookingID failed for TrainBookingId={Id}", trainBookingId); }
        }

        // --- Passengers ---
        try
        {
            // Keyed by transactionId rather than TrainBookingId, so passengers still load when the
            // header query failed or found nothing.
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, System.Data.DbType.Int64);
            p.Add("@TransactionTypeId ", transactionTypeId, System.Data.DbType.Int32);
            var rows = (await conn.QueryAsync(
                "SelectTrainPassengerDetailsByTransactionID", p, commandType: System.Data.CommandType.StoredProcedure)).ToList();
            // ToList on zero rows gives an empty list, not null.
            dto.Passengers = rows.Select(r => { IDictionary<string, object> d = r; return MapPassenger(d); }).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectTrainPassengerDetailsByTransactionID failed for TransactionId={Id}", transactionId); }

        // --- Fare summary ---
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, System.Data.DbType.Int64);
            // Only the first row is used; any further rows are ignored.
            var r = await conn.QueryFirstOrDefaultAsync(
                "SelectTrainBookingsInTransaction", p, commandType: System.Data.CommandType.StoredProcedure);
            if (r != null)
            {
                IDictionary<string, object> d = r;
                dto.FareSummary = MapFare(d);
                // Fills a blank header currency from the fare row. For example, a header Currency
                // of "" and a fare Currency of "EUR" make the header "EUR". This step depends on
                // the header section having run first.
                if (string.IsNullOrEmpty(dto.Header.Currency)) dto.Header.Currency = dto.FareSummary.Currency;
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectTrainBookingsInTransaction failed for TransactionId={Id}", transactionId); }

        // --- Payments ---
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, System.Data.DbType.Int64);
            var rows = (await conn.QueryAsync(
                "SelectPaymentgatewayDeatail", p, commandType: System.Data.CommandType.StoredProcedure)).ToList();
            // One payment per row; zero rows give an empty Payments list.
            dto.Payments = rows.Select(r => { IDictionary<string, object> d = r; return MapPayment(d); }).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectPaymentgatewayDeatail (train) failed"); }

        // --- VAT summary ---
        try
        {
            using var conn = _dbFactory.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, System.Data.DbType.Int64);
            var rows = (await conn.QueryAsync(
                "SelectVATDetailsOfTransaction", p, commandType: System.Data.CommandType.StoredProcedure)).ToList();
            // Only the first VAT row is read; an empty result leaves Vat at its initial value.
            if (rows.Count > 0)
            {
                IDictionary<string, object> d = rows[0];
                // Each decimal is cast to double, so values with more significant digits than a
                // double holds are rounded.
                dto.Vat = new TrainVATSummaryDTO
                {
                    TotalInputVAT = (double)RowAccess.GetDecimal(d, "TotalInputVAT"),
                    TotalOutputVAT = (double)RowAccess.GetDecimal(d, "TotalOutputVAT"),
                    SupplierVATAmount = (double)RowAccess.GetDecimal(d, "SupplierVATAmount"),
                    MarkupVATAmount = (double)RowAccess.GetDecimal(d, "MarkupVATAmount"),
                    PGVatAmount = (double)RowAccess.GetDecimal(d, "PGVatAmount"),
                };
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectVATDetailsOfTransaction (train) failed"); }

        // Every section has run by this point, whether it succeeded or not; any section that
        // failed is only visible in the warning logs.
        return dto;
    }

    // Train dates arrive as dd/MM/yyyy strings; other formats fall back to a general parse.
    private static DateTime? Dt103(IDictionary<string, object> d, string k)
    {
        // A missing key, null or DBNull all yield null, as does a string that is empty or only
        // whitespace.
        if (!d.TryGetValue(k, out var v) || v == null || v is DBNull) return null;
        var s = Convert.ToString(v);
        if (string.IsNullOrWhiteSpace(s)) return null;
        // The exact pattern accepts one- or two-digit day and month, so day-first strings are read
        // the same way under any server culture.
        if (DateTime.TryParseExact(s, "d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dt)) return dt;
        // Strings that don't match exactly go through the current culture's parse, which may read
        // the month first; anything unparseable gives null.
        return DateTime.TryParse(s, out dt) ? dt : (DateTime?)null;
    }

    /// <summary>
    /// Where columns have alternate names, the first non-null string wins, and for numbers the
    /// second column is used only when the first reads 0. A passed ttdId above 0 overrides the
    /// row's value. Property falls back to "Train". IsDirect is true if the column holds the text
    /// "true" in any case or GetBool reads it as true. Start and end dates go through Dt103;
    /// TransactionDate uses RowAccess.GetDateTime. TransactionTypeId is always 13, whatever the
    /// caller passed.
    /// </summary>
    private static TrainBookingHeaderDTO MapHeader(IDictionary<string, object> d, long transactionId, long ttdId) => new()
    {
        TransactionId = transactionId,
        TransactionTypeDetailId = ttdId > 0 ? ttdId : RowAccess.GetLong(d, "TransactionTypeDetailId"),
        UserTransactionId = RowAccess.GetString(d, "UserTransactionId"),
        TransactionStatus = RowAccess.GetInt(d, "TransactionStatus"),
        TransactionStatusName = RowAccess.GetString(d, "BookingStatus") ?? RowAccess.GetString(d, "TransactionStatusName") ?? RowAccess.GetString(d, "TransactionName"),
        Property = RowAccess.GetString(d, "TransactionType") ?? "Train",
        ApiName = RowAccess.GetString(d, "APIName"),
        ApiId = RowAccess.GetInt(d, "ApiId") != 0 ? RowAccess.GetInt(d, "ApiId") : RowAccess.GetInt(d, "APIId"),
        SupplierPNR = RowAccess.GetString(d, "SupplierPNR") ?? RowAccess.GetString(d, "SupplierPnr"),
        Supplier = RowAccess.GetString(d, "Supplier"),
        OperatingVendor = RowAccess.GetString(d, "OperatingVender") ?? RowAccess.GetString(d, "OperatingVendor"),
        TrainNumber = RowAccess.GetString(d, "TrainNumber"),
        TrainCode = RowAccess.GetString(d, "TrainCode"),
        BookingType = RowAccess.GetString(d, "BookingType"),
        Origin = RowAccess.GetString(d, "Origin"),
        Destination = RowAccess.GetString(d, "Destn") ?? RowAccess.GetString(d, "Destination"),
        StartPoint = RowAccess.GetString(d, "StartPoint"),
        EndPoint = RowAccess.GetString(d, "EndPoint"),
        StartDate = Dt103(d, "StartDate"),
        EndDate = Dt103(d, "EndDate"),
        TravelClass = RowAccess.GetString(d, "TravelClass"),
        TravelDirection = RowAccess.GetString(d, "TravelDirection"),
        IsDirect = (RowAccess.GetString(d, "IsDirect") ?? "").Equals("true", StringComparison.OrdinalIgnoreCase) || RowAccess.GetBool(d, "IsDirect"),
        NumberOfStops = RowAccess.GetInt(d, "NumberOfStops"),
        TravellingTime = RowAccess.GetString(d, "TravellingTime"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        AgencyId = RowAccess.GetInt(d, "AgencyId") != 0 ? RowAccess.GetInt(d, "AgencyId") : RowAccess.GetInt(d, "agencyid"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        GuestEmail = RowAccess.GetString(d, "Email"),
        MobileCountryCode = RowAccess.GetString(d, "MobileCountryCode"),
        MobileNumber = RowAccess.GetString(d, "MobileNumber"),
        CountryCode = RowAccess.GetString(d, "CountryCode"),
        TransactionDate = RowAccess.GetDateTime(d, "TransactionDate"),
        BookedFrom = RowAccess.GetString(d, "BookedFrom"),
        ClientIPAddress = RowAccess.GetString(d, "ClientIPAddress"),
        Device = RowAccess.GetString(d, "Device"),
        SourceInfo = RowAccess.GetString(d, "SourceInfo"),
        BookingPrice = RowAccess.GetDecimal(d, "bookingprice"),
        FinalFare = RowAccess.GetDecimal(d, "FinalFare"),
        Currency = RowAccess.GetString(d, "Currency"),
        TrainBookingId = RowAccess.GetLong(d, "TrainBookingId"),
        TransactionTypeId = (int)TransactionType.Rail,
    };

    /// <summary>
    /// Maps one itinerary row. The column names with spaces ("Start Date", "End Date", "Passenger
    /// Type") are read as ready-formatted strings alongside the DepartDate and ArrivalDate values.
    /// Times prefer the unspaced column name, and TravellingTime prefers SegmentDuration. The Orgin
    /// columns are read under those exact names.
    /// </summary>
    private static TrainItinerarySegmentDTO MapSegment(IDictionary<string, object> d) => new()
    {
        SegmentNumber = RowAccess.GetInt(d, "SegmentNumber"),
        TripCount = RowAccess.GetInt(d, "TripCount"),
        TravelDirection = RowAccess.GetString(d, "TravelDirection"),
        RailSupplier = RowAccess.GetString(d, "RailSupplier"),
        RailOperatingVendor = RowAccess.GetString(d, "RailOperatingVendor"),
        TrainNumber = RowAccess.GetString(d, "TrainNumber"),
        SupplierPNR = RowAccess.GetString(d, "SupplierPNR"),
        Origin = RowAccess.GetString(d, "Origin"),
        Destination = RowAccess.GetString(d, "Destination"),
        OriginCity = RowAccess.GetString(d, "OrginCity"),
        OriginCode = RowAccess.GetString(d, "OrginCode"),
        OriginCountry = RowAccess.GetString(d, "OrginCountry"),
        DestinationCity = RowAccess.GetString(d, "DestinationCity"),
        DestinationCode = RowAccess.GetString(d, "DestinationCode"),
        DestinationCountry = RowAccess.GetString(d, "DestinationCountry"),
        DepartDate = RowAccess.GetDateTime(d, "DepartDate"),
        ArrivalDate = RowAccess.GetDateTime(d, "ArrivalDate"),
        StartDateFormatted = RowAccess.GetString(d, "Start Date"),
        StartTime = RowAccess.GetString(d, "StartTime") ?? RowAccess.GetString(d, "Start Time"),
        EndDateFormatted = RowAccess.GetString(d, "End Date"),
        EndTime = RowAccess.GetString(d, "EndTime") ?? RowAccess.GetString(d, "End Time"),
        TravellingTime = RowAccess.GetString(d, "SegmentDuration") ?? RowAccess.GetString(d, "TravellingTime"),
        TravelClass = RowAccess.GetString(d, "TravelClass"),
        FareBasis = RowAccess.GetString(d, "FareBasis"),
        PassengerType = RowAccess.GetString(d, "Passenger Type"),
        BookingStatus = RowAccess.GetString(d, "BookingStatus"),
        FareRules = RowAccess.GetString(d, "FareRules"),
        PaymentMode = RowAccess.GetString(d, "PaymentMode"),
        FinalFare = RowAccess.GetDecimal(d, "FinalFare"),
        TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency"),
    };

    /// <summary>
    /// Maps columns one to one apart from the renames: PassName becomes PassengerName and UserName
    /// becomes BookedByUserName. AgencyId is read as a long here, while the header reads it as an
    /// int.
    /// </summary>
    private static TrainPassengerDTO MapPassenger(IDictionary<string, object> d) => new()
    {
        PassengerId = RowAccess.GetLong(d, "PassengerId"),
        Title = RowAccess.GetString(d, "Title"),
        FirstName = RowAccess.GetString(d, "FirstName"),
        LastName = RowAccess.GetString(d, "LastName"),
        PassengerName = RowAccess.GetString(d, "PassName"),
        DateOfBirth = RowAccess.GetDateTime(d, "DateOfBirth"),
        PhoneNumber = RowAccess.GetString(d, "PhoneNumber"),
        Email = RowAccess.GetString(d, "Email"),
        BookedByUserName = RowAccess.GetString(d, "UserName"),
        AgencyId = RowAccess.GetLong(d, "AgencyId"),
    };

    /// <summary>
    /// PaymentId falls back to PaymentGatewayTransactionId when Id reads 0, and Amount falls back
    /// to TotalAmount the same way: for example, Amount 0 with TotalAmount 250 gives 250, so a true
    /// zero amount also falls through. The date is the first non-null of TransactionDate,
    /// PaymentDate and ModifiedDate.
    /// </summary>
    private static TrainPaymentDTO MapPayment(IDictionary<string, object> d) => new()
    {
        PaymentId = RowAccess.GetLong(d, "Id") != 0 ? RowAccess.GetLong(d, "Id") : RowAccess.GetLong(d, "PaymentGatewayTransactionId"),
        PaymentDate = RowAccess.GetDateTime(d, "TransactionDate") ?? RowAccess.GetDateTime(d, "PaymentDate") ?? RowAccess.GetDateTime(d, "ModifiedDate"),
        PaymentMode = RowAccess.GetString(d, "PaymentType") ?? RowAccess.GetString(d, "PaymentMode"),
        PaymentGatewayName = RowAccess.GetString(d, "PaymentGateWayName"),
        TransactionReference = RowAccess.GetString(d, "GatewayTransactionId") ?? RowAccess.GetString(d, "PGReferenceNumber") ?? RowAccess.GetString(d, "TransactionReference"),
        Status = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "PaymentStatus"),
        Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency"),
        Remarks = RowAccess.GetString(d, "Remarks") ?? RowAccess.GetString(d, "Comments"),
    };

    /// <summary>
    /// Some fields are renamed from the procedure's columns: Markup from CompanyCommission,
    /// Discount from CompanyDiscount, ServiceCharge from InstantServiceCharge, and NetAmount from
    /// STotal. No amounts are recalculated; every value is copied as returned. Its Currency is the
    /// one GetDetail copies into a blank header currency.
    /// </summary>
    private static TrainFareSummaryDTO MapFare(IDictionary<string, object> d) => new()
    {
        BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
        Tax = RowAccess.GetDecimal(d, "Tax"),
        Markup = RowAccess.GetDecimal(d, "CompanyCommission"),
        Discount = RowAccess.GetDecimal(d, "CompanyDiscount"),
        ServiceCharge = RowAccess.GetDecimal(d, "InstantServiceCharge"),
        InstantDiscount = RowAccess.GetDecimal(d, "InstantDiscount"),
        ServiceTax = RowAccess.GetDecimal(d, "ServiceTax"),
        PaymentGatewayCharge = RowAccess.GetDecimal(d, "PaymentGatewayCharge"),
        PromoCodeAmount = RowAccess.GetDecimal(d, "PromoCodeAmount"),
        CouponCode = RowAccess.GetString(d, "CouponCode"),
        RedeemPointAmount = RowAccess.GetDecimal(d, "RedeemPointAmount"),
        NetAmount = RowAccess.GetDecimal(d, "STotal"),
        TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency"),
        BaseCurrency = RowAccess.GetString(d, "BaseCurrency"),
        SupplierCurrency = RowAccess.GetString(d, "SupplierCurrency"),
        PGReferenceNumber = RowAccess.GetString(d, "PGReferenceNumber"),
    };
}
