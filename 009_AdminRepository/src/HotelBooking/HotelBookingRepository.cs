/*
 * Builds one admin view of a hotel booking by running seven stored procedures for the same
 * transaction, each on its own short-lived connection, and mapping the loosely named rows into
 * DTOs. GetDetail drives the sequence, and the static Map helpers turn each row dictionary into a
 * typed object by trying a preferred column name first and then alternates. Each query and its
 * mapping sit in their own try block, so a failing procedure only logs a warning and leaves its
 * part unset while later parts still load. The fare summary comes last because it reads the rooms
 * and header already gathered.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.HotelBooking;

/// <summary>
/// Its only fields are the injected factory and logger, both readonly, so separate GetDetail calls
/// share nothing but the connection source.
/// </summary>
public class HotelBookingRepository : IHotelBookingRepository
{
    /// <summary>
    /// Source of connections: every section calls Create and disposes that connection when the
    /// section ends, so no connection outlives a single procedure call.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<HotelBookingRepository> _logger;

    public HotelBookingRepository(IDbConnectionFactory cf, ILogger<HotelBookingRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Runs the sections one after another, each awaited before the next starts, and logs query
    /// failures instead of throwing them. hotelBookingId and apiId feed only the header query,
    /// transactionTypeDetailId feeds the header and room queries, and transactionId feeds every
    /// section.
    /// </summary>
    public async Task<HotelBookingDetailDTO> GetDetail(long hotelBookingId, long transactionId, long transactionTypeDetailId, int apiId)
    {
        var dto = new HotelBookingDetailDTO();

        // 1. Header
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@HotelBookingId", hotelBookingId, DbType.Int64);
            p.Add("@APIId", apiId, DbType.Int32);
            p.Add("@TransactionId", transactionId, DbType.Int64);
            // Only the first row is used. When the procedure returns nothing, Header keeps
            // whatever value the new DTO was created with.
            var row = await conn.QueryFirstOrDefaultAsync<dynamic>(
                "SelectHotelBookingDetailOnBookingID", p, commandType: CommandType.StoredProcedure);
            // The three ids are copied from the arguments rather than read from the row, so the
            // header always echoes the ids the caller asked for.
            if (row != null) dto.Header = MapHeader((IDictionary<string, object>)row, transactionId, hotelBookingId, transactionTypeDetailId);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectHotelBookingDetailOnBookingID failed for HotelBookingId={Id}", hotelBookingId); }

        // 2. Rooms
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // The room query receives transactionTypeDetailId under the TransactionTypeId name,
            // along with a fixed "en" culture, so any culture-dependent room text is always
            // requested in English.
            p.Add("@TransactionTypeId ", transactionTypeDetailId, DbType.Int64);
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            p.Add("@Culture", "en", DbType.String);
            var rooms = (await conn.QueryAsync<dynamic>(
                "SelectHotelBookingsInTransaction", p, commandType: CommandType.StoredProcedure)).ToList();
            // Mapping runs inside the try, so a cast failure on any one row discards the whole
            // room list, not just that row.
            dto.Rooms = rooms.Select(r => MapRoom((IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectHotelBookingsInTransaction failed for TransactionId={Id}", transactionId); }

        // 3. Guests
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // Fixed at Hotel, the same value the header falls back to for TransactionTypeId and that
            // the GST section sends.
            p.Add("@TransactionTypeId ", (int)TransactionType.Hotel, DbType.Int32);
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            var rows = (await conn.QueryAsync<dynamic>(
                "SelectHotelPassengerDetailsByTransactionID", p, commandType: CommandType.StoredProcedure)).ToList();
            dto.Guests = rows.Select(r => MapGuest((IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectHotelPassengerDetailsByTransactionID failed for TransactionId={Id}", transactionId); }

        // 4. Payments
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            var rows = (await conn.QueryAsync<dynamic>(
                "SelectHotelPaymentgatewayDeatail", p, commandType: CommandType.StoredProcedure)).ToList();
            dto.Payments = rows.Select(r => MapPayment((IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectHotelPaymentgatewayDeatail failed for TransactionId={Id}", transactionId); }

        // 5. Extras
        await TryQuery("GetExtrasItineraryDetails",
            new[] { ("@TransactionId", (object)transactionId, DbType.Int64) },
            rows => dto.Extras = rows.Select(r => MapExtra((IDictionary<string, object>)r)).ToList(),
            "GetExtrasItineraryDetails");

        // 6. GST
        await TryQuery("SelectGSTDetais",
            new[] { ("@TransactionTypeId", (int)TransactionType.Hotel, DbType.Int32), ("@TransactionId ", (object)transactionId, DbType.Int64) },
            rows => dto.Gst = rows.Select(r => MapGst((IDictionary<string, object>)r)).ToList(),
            "SelectGSTDetais");

        // 7. VAT
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            var rows = (await conn.QueryAsync<dynamic>(
                "SelectVATDetailsOfTransaction", p, commandType: CommandType.StoredProcedure)).ToList();
            // Only the first VAT row is read, and with no rows Vat keeps its initial value. Each
            // figure is narrowed from decimal to double, so it loses decimal's exact base-10
            // representation.
            if (rows.Count > 0)
            {
                var r = (IDictionary<string, object>)rows[0];
                dto.Vat = new HotelVATSummaryDTO
                {
                    TotalInputVAT = (double)RowAccess.GetDecimal(r, "TotalInputVAT"),
                    TotalOutputVAT = (double)RowAccess.GetDecimal(r, "TotalOutputVAT"),
                    SupplierVATAmount = (double)RowAccess.GetDecimal(r, "SupplierVATAmount"),
                    MarkupVATAmount = (double)RowAccess.GetDecimal(r, "MarkupVATAmount"),
                    PGVatAmount = (double)RowAccess.GetDecimal(r, "PGVatAmount"),
                };
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectVATDetailsOfTransaction (hotel) failed"); }

        // Fare summary derived from rooms
        dto.FareSummary = new HotelFareSummaryDTO
        {
            BaseFare = dto.Rooms.Sum(r => r.RoomFare),
            Tax = dto.Rooms.Sum(r => r.Tax ?? 0),
            TotalAmount = dto.Rooms.Sum(r => r.TotalFare) != 0 ? dto.Rooms.Sum(r => r.TotalFare) : dto.Header.TotalAmount,
            NetAmount = dto.Header.TotalAmount,
            Currency = dto.Header.Currency ?? dto.Rooms.Select(c => c.Currency).FirstOrDefault(c => !string.IsNullOrEmpty(c)),
        };
        // The fare summary just built sums RoomFare and Tax across rooms, counting a null room tax
        // as 0. Its TotalAmount uses the TotalFare sum unless that sum is exactly 0, in which case
        // it uses the header's TotalAmount. NetAmount is always the header figure. For example,
        // rooms totalling 100 and 150 give 250, and no rooms give the header amount. Currency
        // falls back to the first non-empty room currency only when the header currency is null.
        return dto;
    }

    /// <summary>
    /// Shared runner for the simpler sections. It adds the name, value and type tuples as
    /// parameters in order, loads all rows into a list, then hands that list to assign, which
    /// writes into the caller's DTO. Because assign runs inside the try, a mapping exception is
    /// logged the same way as a query failure. spLabel is used only in the warning text.
    /// </summary>
    private async Task TryQuery(string sp,
        (string Param, object? Value, DbType Type)[] parms,
        Action<List<dynamic>> assign,
        string spLabel)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            foreach (var (name, val, type) in parms) p.Add(name, val, type);
            var rows = (await conn.QueryAsync<dynamic>(sp, p, commandType: CommandType.StoredProcedure)).ToList();
            assign(rows);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "{Sp} failed in HotelBooking detail aggregate", spLabel); }
    }

    /// <summary>
    /// Lookups follow one pattern. Text and date values fall back with ?? only when the first name
    /// yields null, while numbers fall back when the first name yields 0. For example, NoOfNights 0
    /// with Nights 3 gives 3, and a stored 0 in the first column cannot be told apart from no
    /// value. TransactionTypeId becomes 3 whenever the row gives 0.
    /// </summary>
    private static HotelBookingHeaderDTO MapHeader(IDictionary<string, object> d, long transactionId, long hotelBookingId, long ttdId) => new()
    {
        TransactionId = transactionId,
        HotelBookingId = hotelBookingId,
        TransactionTypeDetailId = ttdId,
        UserTransactionId = RowAccess.GetString(d, "UserTransactionId"),
        TransactionStatus = RowAccess.GetInt(d, "TransactionStatus"),
        TransactionStatusName = RowAccess.GetString(d, "TransactionName") ?? RowAccess.GetString(d, "TransactionStatusName"),
        HotelName = RowAccess.GetString(d, "HotelName") ?? RowAccess.GetString(d, "PropertyName"),
        HotelAddress = RowAccess.GetString(d, "HotelAddress") ?? RowAccess.GetString(d, "Address"),
        HotelCity = RowAccess.GetString(d, "City") ?? RowAccess.GetString(d, "HotelCity"),
        HotelCountry = RowAccess.GetString(d, "Country") ?? RowAccess.GetString(d, "HotelCountry"),
        StarRating = RowAccess.GetString(d, "StarRating") ?? RowAccess.GetString(d, "HotelRating"),
        PhoneNumber = RowAccess.GetString(d, "PhoneNumber") ?? RowAccess.GetString(d, "HotelPhone"),
        Email = RowAccess.GetString(d, "Email") ?? RowAccess.GetString(d, "HotelEmail"),
        ApiName = RowAccess.GetString(d, "APIName"),
        PccHapName = RowAccess.GetString(d, "PccHapName"),
        SupplierPNR = RowAccess.GetString(d, "SupplierPNR") ?? RowAccess.GetString(d, "PNR"),
        ConfirmationNumber = RowAccess.GetString(d, "ConfirmationNumber"),
        CustomConfirmationNumber = RowAccess.GetString(d, "CustomConfirmationNumber"),
        AgencyId = RowAccess.GetInt(d, "AgencyId") != 0 ? RowAccess.GetInt(d, "AgencyId") : RowAccess.GetInt(d, "agencyid"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId") != 0 ? RowAccess.GetInt(d, "IATABranchId") : RowAccess.GetInt(d, "iatabranchid"),
        AgencyName = RowAccess.GetString(d, "AgencyName") ?? RowAccess.GetString(d, "Customer"),
        GuestEmail = RowAccess.GetString(d, "GuestEmail") ?? RowAccess.GetString(d, "Guemail"),
        MobileCountryCode = RowAccess.GetString(d, "MobileCountryCode"),
        MobileNumber = RowAccess.GetString(d, "MobileNumber") ?? RowAccess.GetString(d, "gmobilenumber"),
        TransactionDate = RowAccess.GetDateTime(d, "TransactionDate") ?? RowAccess.GetDateTime(d, "DateOfBooking"),
        CheckInDate = RowAccess.GetDateTime(d, "CheckInDate") ?? RowAccess.GetDateTime(d, "CheckIn"),
        CheckOutDate = RowAccess.GetDateTime(d, "CheckOutDate") ?? RowAccess.GetDateTime(d, "CheckOut"),
        NoOfNights = RowAccess.GetInt(d, "NoOfNights") != 0 ? RowAccess.GetInt(d, "NoOfNights") : RowAccess.GetInt(d, "Nights"),
        NoOfRooms = RowAccess.GetInt(d, "NoOfRoom") != 0 ? RowAccess.GetInt(d, "NoOfRoom") : RowAccess.GetInt(d, "NoOfRooms"),
        NoOfAdult = RowAccess.GetInt(d, "NoOfAdult") != 0 ? RowAccess.GetInt(d, "NoOfAdult") : RowAccess.GetInt(d, "AdultCount"),
        NoOfChild = RowAccess.GetInt(d, "NoOfChild") != 0 ? RowAccess.GetInt(d, "NoOfChild") : RowAccess.GetInt(d, "ChildCount"),
        RoomType = RowAccess.GetString(d, "RoomType"),
        MealPlan = RowAccess.GetString(d, "MealPlan") ?? RowAccess.GetString(d, "MealType"),
        BookedFrom = RowAccess.GetString(d, "BookedFrom"),
        ClientIPAddress = RowAccess.GetString(d, "ClientIPAddress"),
        DeviceUsed = RowAccess.GetString(d, "DeviceUsed") ?? RowAccess.GetString(d, "gdevice"),
        BookingThrough = RowAccess.GetString(d, "BookingThrough") ?? RowAccess.GetString(d, "bookingval"),
        CancellationDate = RowAccess.GetDateTime(d, "CancellationDate"),
        CustomerRemark = RowAccess.GetString(d, "CustomerRemark") ?? RowAccess.GetString(d, "customerremark"),
        SpecialRequest = RowAccess.GetString(d, "SpecialRequest") ?? RowAccess.GetString(d, "SpecialRequests"),
        TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
        BookedBy = RowAccess.GetString(d, "BookedBy") ?? RowAccess.GetString(d, "CreatedBy"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId") != 0 ? RowAccess.GetInt(d, "TransactionTypeId") : (int)TransactionType.Hotel,
    };

    /// <summary>
    /// RoomCategory serves both as RoomType's fallback and as its own field, so a row carrying only
    /// RoomCategory fills both. Tax alone uses the nullable reader, which keeps a missing tax
    /// distinct from 0 until the fare summary counts it as 0. RoomFare 0 with BaseFare 120 gives
    /// 120.
    /// </summary>
    private static HotelBookingRoomDTO MapRoom(IDictionary<string, object> d) => new()
    {
        RoomNumber = RowAccess.GetInt(d, "RoomNumber") != 0 ? RowAccess.GetInt(d, "RoomNumber") : RowAccess.GetInt(d, "RoomNo"),
        RoomType = RowAccess.GetString(d, "RoomType") ?? RowAccess.GetString(d, "RoomCategory"),
        RoomCategory = RowAccess.GetString(d, "RoomCategory"),
        BedType = RowAccess.GetString(d, "BedType"),
        MealPlan = RowAccess.GetString(d, "MealPlan") ?? RowAccess.GetString(d, "MealType"),
        Adults = RowAccess.GetInt(d, "Adults") != 0 ? RowAccess.GetInt(d, "Adults") : RowAccess.GetInt(d, "NoOfAdult"),
        Children = RowAccess.GetInt(d, "Children") != 0 ? RowAccess.GetInt(d, "Children") : RowAccess.GetInt(d, "NoOfChild"),
        CheckIn = RowAccess.GetDateTime(d, "CheckInDate") ?? RowAccess.GetDateTime(d, "CheckIn"),
        CheckOut = RowAccess.GetDateTime(d, "CheckOutDate") ?? RowAccess.GetDateTime(d, "CheckOut"),
        Nights = RowAccess.GetInt(d, "Nights") != 0 ? RowAccess.GetInt(d, "Nights") : RowAccess.GetInt(d, "NoOfNights"),
        RoomFare = RowAccess.GetDecimal(d, "RoomFare") != 0 ? RowAccess.GetDecimal(d, "RoomFare") : RowAccess.GetDecimal(d, "BaseFare"),
        Tax = RowAccess.GetDecimalOrNull(d, "Tax") ?? RowAccess.GetDecimalOrNull(d, "TaxAmount"),
        TotalFare = RowAccess.GetDecimal(d, "TotalFare") != 0 ? RowAccess.GetDecimal(d, "TotalFare") : RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
        Status = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "RoomStatus"),
        CancellationPolicy = RowAccess.GetString(d, "CancellationPolicy") ?? RowAccess.GetString(d, "CancelPolicy"),
    };

    /// <summary>
    /// GuestId and RoomNumber use the zero test, so PassengerId and RoomNo are read only when the
    /// first column gives 0. PaxType takes the first non-null of three names. IsLead is true when
    /// either flag column reads true.
    /// </summary>
    private static HotelGuestDTO MapGuest(IDictionary<string, object> d) => new()
    {
        GuestId = RowAccess.GetLong(d, "GuestId") != 0 ? RowAccess.GetLong(d, "GuestId") : RowAccess.GetLong(d, "PassengerId"),
        RoomNumber = RowAccess.GetInt(d, "RoomNumber") != 0 ? RowAccess.GetInt(d, "RoomNumber") : RowAccess.GetInt(d, "RoomNo"),
        Title = RowAccess.GetString(d, "Title"),
        FirstName = RowAccess.GetString(d, "FirstName"),
        LastName = RowAccess.GetString(d, "LastName"),
        PaxType = RowAccess.GetString(d, "PaxType") ?? RowAccess.GetString(d, "PassengerType") ?? RowAccess.GetString(d, "GuestType"),
        Nationality = RowAccess.GetString(d, "Nationality"),
        DateOfBirth = RowAccess.GetDateTime(d, "DateOfBirth") ?? RowAccess.GetDateTime(d, "DOB"),
        IsLead = RowAccess.GetBool(d, "IsLeadPassenger") || RowAccess.GetBool(d, "IsLead"),
    };

    /// <summary>
    /// TransactionReference takes the first non-null of three columns. Amount falls back to
    /// TotalAmount whenever Amount reads 0, so a payment of exactly 0 shows the TotalAmount column
    /// instead.
    /// </summary>
    private static HotelPaymentDTO MapPayment(IDictionary<string, object> d) => new()
    {
        PaymentId = RowAccess.GetLong(d, "PaymentId") != 0 ? RowAccess.GetLong(d, "PaymentId") : RowAccess.GetLong(d, "Id"),
        PaymentDate = RowAccess.GetDateTime(d, "PaymentDate") ?? RowAccess.GetDateTime(d, "TransactionDate"),
        PaymentMode = RowAccess.GetString(d, "PaymentMode") ?? RowAccess.GetString(d, "PaymentType"),
        PaymentGatewayName = RowAccess.GetString(d, "PaymentGatewayName") ?? RowAccess.GetString(d, "GatewayName"),
        TransactionReference = RowAccess.GetString(d, "TransactionReference") ?? RowAccess.GetString(d, "GatewayTransactionId") ?? RowAccess.GetString(d, "ReferenceNumber"),
        Status = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "PaymentStatus"),
        Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
        Remarks = RowAccess.GetString(d, "Remarks") ?? RowAccess.GetString(d, "Comments"),
    };

    /// <summary>
    /// ItemName tries three names in order, and GuestName prefers PassengerName over GuestName.
    /// Amount uses Price only when Amount reads 0.
    /// </summary>
    private static HotelExtraItemDTO MapExtra(IDictionary<string, object> d) => new()
    {
        ItemName = RowAccess.GetString(d, "ItemName") ?? RowAccess.GetString(d, "Name") ?? RowAccess.GetString(d, "ExtraName"),
        Description = RowAccess.GetString(d, "Description") ?? RowAccess.GetString(d, "Details"),
        GuestName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "GuestName"),
        Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "Price"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
    };

    /// <summary>
    /// GstAmount uses the nullable reader, so a row with neither amount column keeps null rather
    /// than becoming 0. GSTNumber is checked before GstNumber and GSTRegistrationNo.
    /// </summary>
    private static HotelGSTItemDTO MapGst(IDictionary<string, object> d) => new()
    {
        GuestName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "GuestName") ?? RowAccess.GetString(d, "Name"),
        GstNumber = RowAccess.GetString(d, "GSTNumber") ?? RowAccess.GetString(d, "GstNumber") ?? RowAccess.GetString(d, "GSTRegistrationNo"),
        CompanyName = RowAccess.GetString(d, "CompanyName") ?? RowAccess.GetString(d, "RegisteredName"),
        Address = RowAccess.GetString(d, "Address") ?? RowAccess.GetString(d, "RegisteredAddress"),
        GstAmount = RowAccess.GetDecimalOrNull(d, "GSTAmount") ?? RowAccess.GetDecimalOrNull(d, "GstAmount"),
    };
}
