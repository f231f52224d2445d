/*
 * Assembles one transfer booking's detail by running six stored procedures one after another, each
 * on its own connection inside its own try block. Each result set fills one part of a
 * TransferBookingDetailDTO. Dapper returns untyped rows, which are cast to string-keyed
 * dictionaries and passed to static mappers. The mappers read columns through RowAccess and try
 * alternate column names where a procedure may name a value differently. The fare summary is built
 * last, from header fields only. Exceptions inside the six blocks are logged as warnings and not
 * rethrown.
 */
using System.Data;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.TransferBooking;

/// <summary>
/// Legacy transfer (ground transportation) ticket detail.
///
/// Sequence of stored procedures:
///   1. SelectTransfersBookingTransactionDetailsOnID  (header)
///   2. SelectTransfersBookingsInTransaction         (itinerary segments)
///   3. SelectTransfersPassengerDetailsByTransactionID
///   4. SelectFlightPaymentgatewayDetails            (payments)
///   5. SelectGSTDetais                              (GST)
///   6. SelectVATDetailsOfTransaction
///   7. (transfers compute their own fare summary)
/// </summary>
public class TransferBookingRepository : ITransferBookingRepository
{
    /// <summary>
    /// Supplies a new connection to every query block, so no connection is held between blocks.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    /// <summary>
    /// Gets one warning per failed block, with the caught exception attached to the entry.
    /// </summary>
    private readonly ILogger<TransferBookingRepository> _logger;

    /// <summary>
    /// Both dependencies arrive through the constructor, and no per-call state is kept in fields;
    /// everything for one booking lives in the local dto of GetDetail.
    /// </summary>
    public TransferBookingRepository(IDbConnectionFactory cf, ILogger<TransferBookingRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Awaits each block before starting the next and returns the DTO however far it got.
    /// transactionId keys every procedure, while transactionTypeDetailId goes only to the itinerary
    /// procedure and into the header. A block that throws or finds nothing leaves its property as
    /// the DTO constructs it, and the later blocks still run.
    /// </summary>
    public async Task<TransferBookingDetailDTO> GetDetail(long transactionId, long transactionTypeDetailId)
    {
        var dto = new TransferBookingDetailDTO();

        try
        {
            // The using declaration disposes this connection when the try block ends, including
            // when the query throws.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId", transactionId, DbType.Int64);
            // Dapper's untyped rows implement IDictionary<string, object>, which the cast below
            // relies on. QueryFirstOrDefaultAsync returns null when there is no row and reads only
            // the first row otherwise.
            var raw = await conn.QueryFirstOrDefaultAsync(
                "SelectTransfersBookingTransactionDetailsOnID",
                p,
                commandType: CommandType.StoredProcedure);
            // With no header row the mapper is skipped, and Header keeps whatever value the DTO
            // was constructed with.
            if (raw != null)
                dto.Header = MapHeader((System.Collections.Generic.IDictionary<string, object>)raw, transactionId, transactionTypeDetailId);
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectTransfersBookingTransactionDetailsOnID failed for TransactionId={Id}", transactionId); }

        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // Unlike the passenger and GST blocks, this block sends the caller's
            // transactionTypeDetailId rather than the fixed id 14.
            p.Add("@TransactionTypeId ", transactionTypeDetailId, DbType.Int64);
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            p.Add("@Culture", "en", DbType.String);
            var rows = (await conn.QueryAsync(
                "SelectTransfersBookingsInTransaction",
                p,
                commandType: CommandType.StoredProcedure)).ToList();
            // Mapping runs inside the try, so one row that throws while being read discards the
            // whole itinerary list, not just that row. An empty result set gives an empty list.
            dto.Itinerary = rows.Select(r => MapSegment((System.Collections.Generic.IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectTransfersBookingsInTransaction failed for TransactionId={Id}", transactionId); }

        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // A fixed type id of 14 is sent here instead of a caller value; the same constant
            // appears in the GST block and as the header's fallback TransactionTypeId.
            p.Add("@TransactionTypeId ", (int)TransactionType.Transfers, DbType.Int32);
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            var rows = (await conn.QueryAsync(
                "SelectTransfersPassengerDetailsByTransactionID",
                p,
                commandType: CommandType.StoredProcedure)).ToList();
            // As with the itinerary, one failing row drops every passenger from this block.
            dto.Passengers = rows.Select(r => MapPassenger((System.Collections.Generic.IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectTransfersPassengerDetailsByTransactionID failed for TransactionId={Id}", transactionId); }

        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId", transactionId, DbType.Int64);
            // The payment procedure is keyed by transaction id alone, with no type id.
            var rows = (await conn.QueryAsync(
                "SelectFlightPaymentgatewayDetails",
                p,
                commandType: CommandType.StoredProcedure)).ToList();
            dto.Payments = rows.Select(r => MapPayment((System.Collections.Generic.IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectFlightPaymentgatewayDetails (transfers) failed for TransactionId={Id}", transactionId); }

        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // This block passes the same fixed type id 14 as the passenger block.
            p.Add("@TransactionTypeId", (int)TransactionType.Transfers, DbType.Int32);
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            var rows = (await conn.QueryAsync(
                "SelectGSTDetais",
                p,
                commandType: CommandType.StoredProcedure)).ToList();
            // Each row becomes one GST item. The list can be empty when no registration is stored.
            dto.Gst = rows.Select(r => MapGst((System.Collections.Generic.IDictionary<string, object>)r)).ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectGSTDetais (transfers) failed"); }

        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            var rows = (await conn.QueryAsync(
                "SelectVATDetailsOfTransaction",
                p,
                commandType: CommandType.StoredProcedure)).ToList();
            // Only the first row is read and any further rows are ignored. An empty result leaves
            // Vat unassigned.
            if (rows.Count > 0)
            {
                var d = (System.Collections.Generic.IDictionary<string, object>)rows[0];
                // Each amount is read as decimal through RowAccess and then converted to double,
                // the type of the summary's fields.
                dto.Vat = new TransferVATSummaryDTO
                {
                    TotalInputVAT     = (double)RowAccess.GetDecimal(d, "TotalInputVAT"),
                    TotalOutputVAT    = (double)RowAccess.GetDecimal(d, "TotalOutputVAT"),
                    SupplierVATAmount = (double)RowAccess.GetDecimal(d, "SupplierVATAmount"),
                    MarkupVATAmount   = (double)RowAccess.GetDecimal(d, "MarkupVATAmount"),
                    PGVatAmount       = (double)RowAccess.GetDecimal(d, "PGVatAmount"),
                };
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectVATDetailsOfTransaction (transfers) failed"); }

        // Built outside any try block from the header alone. No payment, GST or VAT figures are
        // added. Example: BookingPrice 1200 and TotalAmount 1350 give BaseFare 1200, NetAmount
        // 1350 and TotalAmount 1350.
        dto.FareSummary = new TransferFareSummaryDTO
        {
            BaseFare    = dto.Header.BookingPrice,
            NetAmount   = dto.Header.TotalAmount,
            TotalAmount = dto.Header.TotalAmount,
            Currency    = dto.Header.Currency,
        };

        return dto;
    }

    /// <summary>
    /// Builds the header from one row; the two ids come from the caller, not from the row. Text and
    /// date fields fall through to the next column name with ?? when a read yields null. Numeric
    /// fields fall through when the first read yields zero, since they are not nullable.
    /// </summary>
    private static TransferBookingHeaderDTO MapHeader(System.Collections.Generic.IDictionary<string, object> d, long transactionId, long ttdId)
    {
        var h = new TransferBookingHeaderDTO
        {
            TransactionId          = transactionId,
            TransactionTypeDetailId = ttdId,
            UserTransactionId      = RowAccess.GetString(d, "UserTransactionId"),
            TransactionStatus      = RowAccess.GetInt(d, "TransactionStatus"),
        };
        // The status name comes from TransactionName first; TransactionStatusName is read only
        // when that is null.
        h.TransactionStatusName = RowAccess.GetString(d, "TransactionName") ?? RowAccess.GetString(d, "TransactionStatusName");
        h.Property              = RowAccess.GetString(d, "Property") ?? RowAccess.GetString(d, "TransactionType");
        h.ApiName               = RowAccess.GetString(d, "APIName");
        h.PccHapName            = RowAccess.GetString(d, "PccHapName");
        h.ConfirmationNumber    = RowAccess.GetString(d, "ConfirmationNumber") ?? RowAccess.GetString(d, "ApiBookingReference");
        h.VehicleName           = RowAccess.GetString(d, "VehicleName");
        h.Location              = RowAccess.GetString(d, "Location")
            ?? RowAccess.GetString(d, "PickUpPointName");
        h.PickUpPoint           = RowAccess.GetString(d, "PickUpPoint") ?? RowAccess.GetString(d, "PickUpLocation");
        h.DropOffPoint          = RowAccess.GetString(d, "DropOffPoint") ?? RowAccess.GetString(d, "DropOffLocation");
        h.RequestType           = RowAccess.GetString(d, "RequestType") ?? RowAccess.GetString(d, "ReqType");
        // A stored zero is treated like a missing column. PassengerCount 0 with PaxCount 3 gives
        // 3, and if both are 0 the result is 0.
        h.PassengerCount        = RowAccess.GetInt(d, "PassengerCount") != 0 ? RowAccess.GetInt(d, "PassengerCount") : RowAccess.GetInt(d, "PaxCount");
        h.AdultCount            = RowAccess.GetInt(d, "AdultCount");
        h.ChildCount            = RowAccess.GetInt(d, "ChildCount");
        h.Luggage               = RowAccess.GetString(d, "Luggage") ?? RowAccess.GetString(d, "MaxLuggage");
        // The first non-null of the three date columns wins; if all three are null,
        // TransactionDate stays null.
        h.TransactionDate       = RowAccess.GetDateTime(d, "BookingDate") ?? RowAccess.GetDateTime(d, "TransactionDate") ?? RowAccess.GetDateTime(d, "DateOfBooking");
        h.TransferDate          = RowAccess.GetDateTime(d, "TransferDate");
        h.DepartingFlightNo     = RowAccess.GetString(d, "DepartingFlightNo") ?? RowAccess.GetString(d, "DepFlightNo");
        h.ArrivingFlightNo      = RowAccess.GetString(d, "ArrivingFlightNo") ?? RowAccess.GetString(d, "ArrFlightNo");
        h.DepTravelCompany      = RowAccess.GetString(d, "DepTravelCompany");
        h.ArrTravelCompany      = RowAccess.GetString(d, "ArrTravelCompany");
        // The lowercase spellings are read only when the first read gives zero, and the same holds
        // for IATABranchId below.
        h.AgencyId              = RowAccess.GetInt(d, "AgencyId") != 0 ? RowAccess.GetInt(d, "AgencyId") : RowAccess.GetInt(d, "agencyid");
        h.IATABranchId          = RowAccess.GetInt(d, "IATABranchId") != 0 ? RowAccess.GetInt(d, "IATABranchId") : RowAccess.GetInt(d, "iatabranchid");
        h.AgencyName            = RowAccess.GetString(d, "AgencyName") ?? RowAccess.GetString(d, "Customer");
        // Three spellings are tried in order, ending with AgencyCode when neither account-number
        // column yields a value.
        h.AccountNumber         = RowAccess.GetString(d, "AccountNumber") ?? RowAccess.GetString(d, "Accountnumber") ?? RowAccess.GetString(d, "AgencyCode");
        h.GuestEmail            = RowAccess.GetString(d, "GuestEmail") ?? RowAccess.GetString(d, "Email") ?? RowAccess.GetString(d, "Guemail");
        h.MobileNumber          = RowAccess.GetString(d, "MobileNumber") ?? RowAccess.GetString(d, "Mobile") ?? RowAccess.GetString(d, "gmobilenumber");
        h.SecMobileNumber       = RowAccess.GetString(d, "SecMobileNumber") ?? RowAccess.GetString(d, "SecondaryMobile");
        h.BookedFrom            = RowAccess.GetString(d, "BookedFrom");
        h.ClientIPAddress       = RowAccess.GetString(d, "ClientIPAddress");
        h.DeviceUsed            = RowAccess.GetString(d, "DeviceUsed") ?? RowAccess.GetString(d, "gdevice");
        h.BookingThrough        = RowAccess.GetString(d, "BookingThrough") ?? RowAccess.GetString(d, "bookingval");
        h.CancellationDate      = RowAccess.GetDateTime(d, "CancellationDate");
        h.CustomerRemark        = RowAccess.GetString(d, "CustomerRemark") ?? RowAccess.GetString(d, "customerremark");
        h.SpecialRequest        = RowAccess.GetString(d, "SpecialRequest") ?? RowAccess.GetString(d, "SpecialRequests");
        // An explicit zero price also falls back to Amount, so BookingPrice 0 with Amount 950
        // gives 950.
        h.BookingPrice          = RowAccess.GetDecimal(d, "BookingPrice") != 0 ? RowAccess.GetDecimal(d, "BookingPrice") : RowAccess.GetDecimal(d, "Amount");
        h.TotalAmount           = RowAccess.GetDecimal(d, "TotalAmount");
        h.Currency              = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode");
        h.BookedBy              = RowAccess.GetString(d, "BookedBy") ?? RowAccess.GetString(d, "CreatedBy");
        // When the row's type id reads zero, the constant 14 used by the passenger and GST blocks
        // is filled in.
        h.TransactionTypeId     = RowAccess.GetInt(d, "TransactionTypeId") != 0 ? RowAccess.GetInt(d, "TransactionTypeId") : (int)TransactionType.Transfers;
        return h;
    }

    /// <summary>
    /// Maps one itinerary row. Amount uses the nullable reader, so a stored 0 is kept and
    /// TotalAmount is read only when Amount is null. MapPayment differs: there a zero Amount falls
    /// through to TotalAmount.
    /// </summary>
    private static TransferItinerarySegmentDTO MapSegment(System.Collections.Generic.IDictionary<string, object> d)
    {
        return new TransferItinerarySegmentDTO
        {
            SegmentNumber   = RowAccess.GetInt(d, "SegmentNumber"),
            VehicleName     = RowAccess.GetString(d, "VehicleName"),
            VehicleType     = RowAccess.GetString(d, "VehicleType"),
            PickUpPoint     = RowAccess.GetString(d, "PickUpPoint") ?? RowAccess.GetString(d, "PickUpLocation"),
            DropOffPoint    = RowAccess.GetString(d, "DropOffPoint") ?? RowAccess.GetString(d, "DropOffLocation"),
            PickUpDateTime  = RowAccess.GetDateTime(d, "PickUpDateTime") ?? RowAccess.GetDateTime(d, "TransferDate"),
            DropOffDateTime = RowAccess.GetDateTime(d, "DropOffDateTime"),
            FlightNumber    = RowAccess.GetString(d, "FlightNumber") ?? RowAccess.GetString(d, "FlightNo"),
            AirlineName     = RowAccess.GetString(d, "AirlineName"),
            PassengerCount  = RowAccess.GetInt(d, "PassengerCount") != 0 ? RowAccess.GetInt(d, "PassengerCount") : RowAccess.GetInt(d, "PaxCount"),
            Luggage         = RowAccess.GetString(d, "Luggage"),
            Amount          = RowAccess.GetDecimalOrNull(d, "Amount") ?? RowAccess.GetDecimalOrNull(d, "TotalAmount"),
            Currency        = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
            Status          = RowAccess.GetString(d, "Status"),
        };
    }

    /// <summary>
    /// Maps one passenger row. IsLead is true when either flag column reads true, so a row with
    /// IsLeadPassenger false and IsLead true still marks the lead.
    /// </summary>
    private static TransferPassengerDTO MapPassenger(System.Collections.Generic.IDictionary<string, object> d)
    {
        return new TransferPassengerDTO
        {
            PassengerId    = RowAccess.GetLong(d, "PassengerId"),
            Title          = RowAccess.GetString(d, "Title"),
            FirstName      = RowAccess.GetString(d, "FirstName"),
            LastName       = RowAccess.GetString(d, "LastName"),
            PaxType        = RowAccess.GetString(d, "PaxType") ?? RowAccess.GetString(d, "PassengerType"),
            IsLead         = RowAccess.GetBool(d, "IsLeadPassenger") || RowAccess.GetBool(d, "IsLead"),
            DateOfBirth    = RowAccess.GetDateTime(d, "DateOfBirth") ?? RowAccess.GetDateTime(d, "DOB"),
            Nationality    = RowAccess.GetString(d, "Nationality"),
            Email          = RowAccess.GetString(d, "Email"),
            MobileNumber   = RowAccess.GetString(d, "MobileNumber") ?? RowAccess.GetString(d, "Mobile"),
        };
    }

    /// <summary>
    /// Maps one payment row. PaymentId falls back to Id, and Amount falls back to TotalAmount,
    /// whenever the first read is zero. Example: Amount 0 with TotalAmount 500 gives 500.
    /// </summary>
    private static TransferPaymentDTO MapPayment(System.Collections.Generic.IDictionary<string, object> d)
    {
        return new TransferPaymentDTO
        {
            PaymentId            = RowAccess.GetLong(d, "PaymentId") != 0 ? RowAccess.GetLong(d, "PaymentId") : RowAccess.GetLong(d, "Id"),
            PaymentDate          = RowAccess.GetDateTime(d, "PaymentDate") ?? RowAccess.GetDateTime(d, "TransactionDate"),
            PaymentMode          = RowAccess.GetString(d, "PaymentMode") ?? RowAccess.GetString(d, "PaymentType"),
            PaymentGatewayName   = RowAccess.GetString(d, "PaymentGatewayName") ?? RowAccess.GetString(d, "GatewayName"),
            TransactionReference = RowAccess.GetString(d, "TransactionReference") ?? RowAccess.GetString(d, "GatewayTransactionId") ?? RowAccess.GetString(d, "ReferenceNumber"),
            Status               = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "PaymentStatus"),
            Amount               = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "TotalAmount"),
            Currency             = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
            Remarks              = RowAccess.GetString(d, "Remarks") ?? RowAccess.GetString(d, "Comments"),
        };
    }

    /// <summary>
    /// Maps one GST row. GstAmount uses the nullable reader, so it stays null when neither spelling
    /// yields a value, unlike the header's decimal fields.
    /// </summary>
    private static TransferGSTItemDTO MapGst(System.Collections.Generic.IDictionary<string, object> d)
    {
        return new TransferGSTItemDTO
        {
            PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "Name"),
            GstNumber     = RowAccess.GetString(d, "GSTNumber") ?? RowAccess.GetString(d, "GstNumber") ?? RowAccess.GetString(d, "GSTRegistrationNo"),
            CompanyName   = RowAccess.GetString(d, "CompanyName") ?? RowAccess.GetString(d, "RegisteredName"),
            Address       = RowAccess.GetString(d, "Address") ?? RowAccess.GetString(d, "RegisteredAddress"),
            GstAmount     = RowAccess.GetDecimalOrNull(d, "GSTAmount") ?? RowAccess.GetDecimalOrNull(d, "GstAmount"),
        };
    }
}
