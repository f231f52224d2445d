/*
 * Builds a back-office view of one flight booking by calling a series of stored procedures and one
 * raw query. Each call runs on its own short-lived connection from the connection factory. The
 * loosely shaped rows are mapped into DTOs through fallback chains over alternative column names.
 * GetDetail runs its reads in a fixed order because later steps depend on earlier ones: the fare
 * summary falls back to header and passenger totals, and the per-passenger fares need the header's
 * transaction type detail id. Read failures are logged as warnings and leave the affected section
 * at its default, while the status update and audit writes let exceptions reach the caller.
 */
using System.Data;
using Admin.DataTypes;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.FlightBooking;

/// <summary>
/// Repository for the B2C flight booking view and its status actions.
///
/// The detail aggregate runs several SPs. Each is wrapped in its own try/catch with graceful
/// degradation (empty list / null) and a logged warning; no SP failure is ever silent.
/// </summary>
public class FlightBookingRepository : IFlightBookingRepository
{
    /// <summary>
    /// Every query block gets a new connection from this factory and disposes it at the end of the
    /// block. The only connection shared between steps is the one reused across the per-passenger
    /// fare loop.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    /// <summary>
    /// Receives the warning for every read that fails; each message template carries the procedure
    /// name and the id that was queried.
    /// </summary>
    private readonly ILogger<FlightBookingRepository> _logger;

    /// <summary>
    /// Both dependencies are stored as given; nothing is opened or queried until a method runs.
    /// </summary>
    public FlightBookingRepository(IDbConnectionFactory cf, ILogger<FlightBookingRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    /// <summary>
    /// Builds the detail section by section, each in its own try/catch or through TryQuery, so a
    /// failing procedure empties only its own section and the rest still load. The only return
    /// hands back the DTO even when every read failed, so callers get a partly filled object rather
    /// than null. flightBookingId keys the header, itinerary and edit history; transactionId keys
    /// passengers, payments, taxes, extras and history.
    /// </summary>
    public async Task<FlightBookingDetailDTO?> GetDetail(long flightBookingId, long transactionId)
    {
        // Filled in place. Sections whose query fails or returns nothing keep whatever defaults
        // the DTO type starts with.
        var dto = new FlightBookingDetailDTO();

        // -------- header: SelectFlightBookingTransactionDetailsNew ---------------------------
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@FlightBookingId", flightBookingId, DbType.Int64);
            // Without a type argument Dapper returns a dynamic row, or null when the procedure
            // yields no rows; in that case Header keeps its default.
            var row = await conn.QueryFirstOrDefaultAsync(
                "SelectFlightBookingTransactionDetailsNew", p, commandType: CommandType.StoredProcedure);
            if (row != null)
            {
                // Casting the dynamic row to a dictionary lets the mappers look up columns by
                // string, including names with spaces such as "Start Date" that cannot be read as
                // dynamic members.
                var d = (IDictionary<string, object?>)row;
                // The header must load before the fare summary and the individual fares, which
                // read its TotalAmount, Currency and TransactionTypeDetailId.
                dto.Header = MapHeader(d, transactionId, flightBookingId);
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectFlightBookingTransactionDetailsNew failed for FlightBookingId={Id}", flightBookingId); }

        // -------- itinerary: SelectFlightItenaryDetailOnBookingID ----------------------------
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@FlightBookingId", flightBookingId, DbType.Int64);
            IEnumerable<dynamic> rows = await conn.QueryAsync(
                "SelectFlightItenaryDetailOnBookingID", p, commandType: CommandType.StoredProcedure);
            // ToList completes before the assignment, so an exception while mapping any row leaves
            // Itinerary at its default rather than holding a partial list.
            dto.Itinerary = rows
                .Select(r => MapSegment((IDictionary<string, object?>)r))
                .ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectFlightItenaryDetailOnBookingID failed for FlightBookingId={Id}", flightBookingId); }

        // -------- passengers: SelectPassengerDetailsByTransactionID --------------------------
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // These constant values are passed unchanged; GetBookingPassengerIds sends the same
            // three values, so both methods read the same passenger set.
            p.Add("@TransactionTypeId", (int)TransactionType.Flight, DbType.Int32);
            p.Add("@TransactionId", transactionId, DbType.Int64);
            p.Add("@TicketStatus", false, DbType.Boolean);
            IEnumerable<dynamic> rows = await conn.QueryAsync(
                "SelectPassengerDetailsByTransactionID", p, commandType: CommandType.StoredProcedure);
            // Passengers also feed the fallback fare summary below, so if this read fails, that
            // fallback's sums come out as zero.
            dto.Passengers = rows
                .Select(r => MapPassenger((IDictionary<string, object?>)r))
                .ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectPassengerDetailsByTransactionID failed for TransactionId={Id}", transactionId); }

        // -------- payments: SelectFlightPaymentgatewayDetails + fare summary -----------------
        // The first payment row supplies both the payment line and the Fare Summary. Without a
        // payment row the Fare Summary falls back to the passenger fare sums.
        IDictionary<string, object?>? payRow = null;
        // payRow stays null when this procedure fails or returns no rows, and that selects the
        // passenger-based fare summary after this block.
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId", transactionId, DbType.Int64);
            IEnumerable<dynamic> rows = await conn.QueryAsync(
                "SelectFlightPaymentgatewayDetails", p, commandType: CommandType.StoredProcedure);
            dto.Payments = rows
                .Select(r => MapPayment((IDictionary<string, object?>)r))
                .ToList();
            // Only the first row is kept for the summary, even when the procedure returns several
            // payment rows; all rows still appear in Payments.
            if (dto.Payments.Count > 0) payRow = (IDictionary<string, object?>)rows.ToList()[0];
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectFlightPaymentgatewayDetails failed for TransactionId={Id}", transactionId); }

        // Each summary field takes the first candidate column that yields a value. Example:
        // MarkupTax null and ExtraMarkUp 12.50 give a Markup of 12.50, and both null give 0.
        // TotalAmount uses the row's value unless it is zero, then falls back to the header total.
        // NetAmount falls back to the header total only when SupplierTotal is null, so a stored 0
        // is kept.
        if (payRow != null)
        {
            var d = payRow;
            dto.FareSummary = new FlightFareSummaryDTO
            {
                BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
                Tax = RowAccess.GetDecimal(d, "Tax"),
                Markup = RowAccess.GetDecimalOrNull(d, "MarkupTax")
                         ?? RowAccess.GetDecimalOrNull(d, "ExtraMarkUp") ?? 0m,
                Discount = RowAccess.GetDecimalOrNull(d, "CompanyDiscount")
                           ?? RowAccess.GetDecimalOrNull(d, "AgencyDiscount") ?? 0m,
                ServiceCharge = RowAccess.GetDecimalOrNull(d, "ServiceTax") ?? 0m,
                SupplierCommission = RowAccess.GetDecimalOrNull(d, "supplierCommission")
                                     ?? RowAccess.GetDecimalOrNull(d, "CompanyCommission") ?? 0m,
                NetAmount = RowAccess.GetDecimalOrNull(d, "SupplierTotal") ?? dto.Header.TotalAmount,
                TotalAmount = RowAccess.GetDecimal(d, "TotalAmount") is { } total && total != 0 ? total : dto.Header.TotalAmount,
                Currency = RowAccess.GetString(d, "Currency") ?? dto.Header.Currency,
            };
        }
        else
        {
            // In the passenger-based summary, null passenger amounts count as zero. Example:
            // totals of 100 and null sum to 100, which is used; if every total is null the sum is
            // 0 and the header's TotalAmount is used instead. NetAmount is always the header total
            // here, and Markup, Discount, ServiceCharge and SupplierCommission keep the DTO
            // defaults.
            dto.FareSummary = new FlightFareSummaryDTO
            {
                BaseFare = dto.Passengers.Sum(p => p.FareAmount ?? 0m),
                Tax = dto.Passengers.Sum(p => p.TaxAmount ?? 0m),
                TotalAmount = dto.Passengers.Sum(p => p.TotalAmount ?? 0m) is { } paxTotal && paxTotal != 0
                    ? dto.Passengers.Sum(p => p.TotalAmount ?? 0m) : dto.Header.TotalAmount,
                NetAmount = dto.Header.TotalAmount,
                Currency = dto.Header.Currency,
            };
        }

        // -------- extras / baggage / service fees -------------------------------------------
        await TryQuery("GetExtrasItineraryDetails",
            new (string, object, DbType)[] { ("@TransactionId", transactionId, DbType.Int64) },
            rows => dto.Extras = rows.Select(r => MapExtra((IDictionary<string, object?>)r)).ToList(),
            spLabel: "GetExtrasItineraryDetails");

        // TryQuery adds each tuple's name, value and DbType as given. The row mapping runs inside
        // TryQuery, so a mapping exception is logged the same way as a query failure.
        await TryQuery("SelectGSTDetais",
            new (string, object, DbType)[] { ("@TransactionTypeId", (int)TransactionType.Flight, DbType.Int32), ("@TransactionId ", transactionId, DbType.Int64) },
            rows => dto.Gst = rows.Select(r => MapGst((IDictionary<string, object?>)r)).ToList(),
            spLabel: "SelectGSTDetais");

        // VAT is handled inline because it combines rows: most fields come from the first row
        // only, while MealInputVAT is summed over every row. Example: rows with MealInputVAT 1.50
        // and 2.00 give 3.5. Decimals are converted to double for the DTO, and with no rows Vat is
        // left unset.
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId ", transactionId, DbType.Int64);
            IEnumerable<dynamic> rows = await conn.QueryAsync(
                "SelectVATDetailsOfTransaction", p, commandType: CommandType.StoredProcedure);
            var list = rows.ToList();
            if (list.Count > 0)
            {
                var d = (IDictionary<string, object?>)list[0];
                dto.Vat = new FlightVATSummaryDTO
                {
                    TotalInputVAT = (double)RowAccess.GetDecimal(d, "TotalInputVAT"),
                    TotalOutputVAT = (double)RowAccess.GetDecimal(d, "TotalOutputVAT"),
                    SupplierVATAmount = (double)RowAccess.GetDecimal(d, "SupplierVATAmount"),
                    MarkupVATAmount = (double)RowAccess.GetDecimal(d, "MarkupVATAmount"),
                    PGVatAmount = (double)RowAccess.GetDecimal(d, "PGVatAmount"),
                    MealInputVAT = (double)list.Sum(r => RowAccess.GetDecimal((IDictionary<string, object?>)r, "MealInputVAT")),
                };
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectVATDetailsOfTransaction failed"); }

        // Seat rows are mapped one to one, with no filtering; an empty result yields an empty list
        // rather than the default.
        await TryQuery("SelectPassengerSeatDetails",
            new (string, object, DbType)[] { ("@TransactionTypeId ", (int)TransactionType.Flight, DbType.Int32), ("@TransactionId ", transactionId, DbType.Int64) },
            rows => dto.Seats = rows.Select(r => MapSeat((IDictionary<string, object?>)r)).ToList(),
            spLabel: "SelectPassengerSeatDetails");

        // A meal row is dropped only when it has no code, no name and no amount. A row whose sole
        // value is an amount of 0 survives, because HasValue is true for zero.
        await TryQuery("SelectPassengerMealDetails",
            new (string, object, DbType)[] { ("@TransactionTypeId ", (int)TransactionType.Flight, DbType.Int32), ("@TransactionId ", transactionId, DbType.Int64) },
            rows => dto.Meals = rows.Select(r => MapMeal((IDictionary<string, object?>)r))
                                    .Where(m => m.MealCode != null || m.MealName != null || m.Amount.HasValue).ToList(),
            spLabel: "SelectPassengerMealDetails");

        // Baggage uses the same rule: a row is kept if it has a type, a weight or any amount, zero
        // included.
        await TryQuery("sp_SelectPassengerPaidBaggageDetails",
            new (string, object, DbType)[] { ("@TransactionTypeId ", (int)TransactionType.Flight, DbType.Int32), ("@TransactionId ", transactionId, DbType.Int64) },
            rows => dto.Baggage = rows.Select(r => MapBaggage((IDictionary<string, object?>)r))
                                      .Where(b => b.BaggageType != null || b.Weight != null || b.Amount.HasValue).ToList(),
            spLabel: "sp_SelectPassengerPaidBaggageDetails");

        // Special service rows are kept unfiltered, including rows whose code, description and
        // status all map to null.
        await TryQuery("SelectPassengerSpecialServiceDetails",
            new (string, object, DbType)[] { ("@TransactionTypeId ", (int)TransactionType.Flight, DbType.Int32), ("@TransactionId ", transactionId, DbType.Int64) },
            rows => dto.SpecialServices = rows.Select(r => MapSSR((IDictionary<string, object?>)r)).ToList(),
            spLabel: "SelectPassengerSpecialServiceDetails");

        // Ancillary rows are keyed by transaction alone, unlike the passenger-level reads above,
        // which also pass the transaction type id.
        await TryQuery("SelectAncillaryDetails",
            new (string, object, DbType)[] { ("@TransactionId", transactionId, DbType.Int64) },
            rows => dto.Ancillary = rows.Select(r => MapAncillary((IDictionary<string, object?>)r)).ToList(),
            spLabel: "SelectAncillaryDetails");

        // -------- Individual Fare Per Passenger ----------------------------------------------
        // One GetFlightIndividualFareDetails call per payment split-up row of the booking.
        try
        {
            // This is zero when the header read failed or the column yielded nothing. The loop is
            // then skipped and IndividualFares keeps its initial contents.
            long ttd = dto.Header.TransactionTypeDetailId;
            if (ttd > 0)
            {
                // One connection serves the split-up id query and every procedure call in the
                // loop, and is disposed after the last call.
                using var conn = _cf.Create();

                // Raw parameterized SQL: Dapper binds the anonymous object's Ttd property to @Ttd
                // and reads the first column of each row as a long.
                var splitIds = (await conn.QueryAsync<long>(
                    "SELECT PaymentSplitUpId FROM PaymentSplitUpDetails WHERE TransactionTypeDetailId = @Ttd",
                    new { Ttd = ttd })).ToList();

                // The calls run one after another on the shared connection. If one throws, fares
                // added by earlier iterations stay in IndividualFares and the remaining split-up
                // ids are not queried.
                foreach (var splitId in splitIds)
                {
                    var p = new DynamicParameters();
                    p.Add("@PaymentSplitUpId", splitId, DbType.Int64);
                    IEnumerable<dynamic> rows = await conn.QueryAsync(
                        "GetFlightIndividualFareDetails", p, commandType: CommandType.StoredProcedure);
                    // AddRange appends, so fares from every split-up id end up in one flat list,
                    // in the order the ids were returned.
                    dto.IndividualFares.AddRange(rows.Select(r => MapIndividualFare((IDictionary<string, object?>)r)));
                }
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetFlightIndividualFareDetails failed for TTD={Ttd}", dto.Header.TransactionTypeDetailId); }

        // -------- edit history ---------------------------------------------------------------
        await TryQuery("SelectBookingHistoryOnID",
            new (string, object, DbType)[]
            {
                ("@FlightBookingId", flightBookingId, DbType.Int64),
                ("@TypeId", 1, DbType.Int32),
                ("@TransactionId", transactionId, DbType.Int64),
            },
            rows => dto.EditHistory = rows.Select(r => MapEditHistory((IDictionary<string, object?>)r)).ToList(),
            spLabel: "SelectBookingHistoryOnID");

        // The edit history read just above runs last and depends on no earlier section; its
        // failure only leaves EditHistory at its default.
        return dto;
    }

    /// <summary>
    /// Cancellation-state lookup for a transaction type detail; null when no row is found or the SP fails.
    /// </summary>
    public async Task<FlightCancellationContext?> GetCancellationContext(long transactionTypeDetailId)
    {
        // Returns null both when the procedure yields no row and when it throws, so callers cannot
        // tell the two apart except through the log.
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionTypeDetailId ", transactionTypeDetailId, DbType.Int64);
            var row = await conn.QueryFirstOrDefaultAsync(
                "SelectDetailsForCancellation", p, commandType: CommandType.StoredProcedure);
            if (row == null) return null;
            var d = (IDictionary<string, object?>)row;
            // Each integer is read through its string form. A missing column parses "0", a DBNull
            // value's ToString is empty and fails to parse, and int.TryParse sets the out value to
            // 0 on any failure. Example: "3" gives 3, while DBNull and "3.5" both give 0.
            var status = 0; int.TryParse(d.TryGetValue("TransactionStatus", out var ts) ? ts?.ToString() : "0", out status);
            var pm = 0;     int.TryParse(d.TryGetValue("PaymentMode",      out var pmv) ? pmv?.ToString() : "0", out pm);
            var hap = 0;    int.TryParse(d.TryGetValue("HapID",            out var hapv) ? hapv?.ToString() : "0", out hap);
            decimal total = 0;
            // TotalAmount stays 0 when the column is missing, null, DBNull or unparsable;
            // decimal.TryParse reads the string form using the current culture.
            if (d.TryGetValue("TotalAmount", out var tv) && tv != null && tv != DBNull.Value) decimal.TryParse(tv.ToString(), out total);
            string? ccy = null;
            // Currency is taken from the Currency column and falls back to CurrencyCode. It stays
            // null if neither column holds a non-null value.
            if (d.TryGetValue("Currency", out var cv) && cv != null && cv != DBNull.Value) ccy = cv.ToString();
            else if (d.TryGetValue("CurrencyCode", out var c2) && c2 != null && c2 != DBNull.Value) ccy = c2.ToString();
            return new FlightCancellationContext
            {
                TransactionStatus = status,
                PaymentMode = pm,
                HapId = hap,
                TotalAmount = total,
                Currency = ccy,
            };
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectDetailsForCancellation failed for TransactionTypeDetailId={Id}", transactionTypeDetailId); return null; }
    }

    /// <summary>
    /// Audit write for a booking status action trigger.
    /// </summary>
    public async Task<int> InsertActionTriggerAudit(BookingStatusChange change)
    {
        // This write has no try/catch, so connection and procedure errors propagate to the caller,
        // unlike the reads.
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@TransactionId",           change.TransactionId,           DbType.Int64);
        p.Add("@BookingStatus",           change.TransactionStatus,       DbType.Int32);
        p.Add("@TransactionTypeDetailId", change.TransactionTypeDetailId, DbType.Int32);
        p.Add("@ModifiedBy",              change.ModifiedBy,              DbType.AnsiString);
        // Uses the local clock of the machine running this code at call time, not the database
        // server's clock.
        p.Add("@ModifiedDate",            DateTime.Now,                   DbType.DateTime);
        // Null remarks are sent as an empty string; ClientIPAddress is always sent empty.
        p.Add("@Remarks",                 change.Remarks ?? string.Empty, DbType.String);
        p.Add("@ClientIPAddress",         string.Empty,                   DbType.AnsiString);
        // Returns the affected-row count Dapper reports from ExecuteAsync, whose value depends on
        // what the procedure reports.
        return await conn.ExecuteAsync(
            "InsertPymentManagementSatusActionTrigger", p, commandType: CommandType.StoredProcedure);
    }

    /// <summary>PNR-sync audit — same SP as InsertActionTriggerAudit.</summary>
    public async Task<int> InsertPnrSyncAudit(BookingStatusChange change) =>
        await InsertActionTriggerAudit(change);

    /// <summary>Split-PNR audit — same SP as above.</summary>
    public async Task<int> InsertSplitPnrAudit(BookingStatusChange change) =>
        await InsertActionTriggerAudit(change);

    /// <summary>
    /// PassengerIds of a booking. Backed by
    /// SelectPassengerDetailsByTransactionID with @TicketStatus=false.
    /// </summary>
    public async Task<IReadOnlyList<long>> GetBookingPassengerIds(long transactionId)
    {
        // Uses the same procedure and parameter values as the passenger section of GetDetail, but
        // keeps only PassengerId. Ids of zero or less are dropped. On failure, the warning is
        // logged and an empty list is returned.
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionTypeId", (int)TransactionType.Flight, DbType.Int32);
            p.Add("@TransactionId", transactionId, DbType.Int64);
            p.Add("@TicketStatus", false, DbType.Boolean);
            IEnumerable<dynamic> rows = await conn.QueryAsync(
                "SelectPassengerDetailsByTransactionID", p, commandType: CommandType.StoredProcedure);
            return rows
                .Select(r => (IDictionary<string, object?>)r)
                .Select(d => RowAccess.GetLong(d, "PassengerId"))
                .Where(id => id > 0)
                .ToList();
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectPassengerDetailsByTransactionID failed in GetBookingPassengerIds for TransactionId={Id}", transactionId); return Array.Empty<long>(); }
    }

    /// <summary>
    /// Raw-int variant read for ActionContext assembly. Mirrors each SP's round-trip shape.
    /// </summary>
    public async Task<FlightActionRawContext> GetActionRawContext(long transactionId)
    {
        // Each field keeps its initial value when its read fails or returns nothing. The method
        // does not throw for read failures, because every step catches its own exceptions.
        var ctx = new FlightActionRawContext();

        // packageType
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@transactionid", transactionId, DbType.Int64);
            // ExecuteScalarAsync reads the first column of the first row. No row or a database
            // null gives null here, which becomes a PackageType of 0.
            var pt = await conn.ExecuteScalarAsync<int?>(
                "GetPackageTypeByTransactionID", p, commandType: CommandType.StoredProcedure);
            ctx.PackageType = pt ?? 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "GetPackageTypeByTransactionID failed for TransactionId={Id}", transactionId); }

        // header fields + ttd + per-txn counts
        try
        {
            // This read also supplies TransactionTypeDetailId, which gates the ticket-status read
            // below, so it must run before that read.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransactionId", transactionId, DbType.Int64);
            var row = await conn.QueryFirstOrDefaultAsync(
                "SelectFlightTrasactionTypeDetailsByTransactionId", p, commandType: CommandType.StoredProcedure);
            if (row != null)
            {
                var d = (IDictionary<string, object?>)row;
                // Missing integer columns default to 0 through the null fallback. IsParent, the id
                // and the two dates come straight from the helper without a fallback.
                ctx.Api              = RowAccess.GetIntOrNull(d, "APIId") ?? 0;
                ctx.PaxCount         = RowAccess.GetIntOrNull(d, "PaxCount") ?? 0;
                ctx.ReissuedPaxCount = RowAccess.GetIntOrNull(d, "ReissuedPaxCount") ?? 0;
                ctx.BookingCustomerType = RowAccess.GetIntOrNull(d, "CustomerType") ?? 0;
                ctx.IsParent         = RowAccess.GetBool(d, "IsParent");
                ctx.TransactionTypeDetailId = RowAccess.GetLong(d, "TransactionTypeDetailId");
                ctx.BHTransactionDate = RowAccess.GetDateTime(d, "BHTransactionDate");
                ctx.TransactionDate   = RowAccess.GetDateTime(d, "TransactionDate");
            }
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectFlightTrasactionTypeDetailsByTransactionId failed for TransactionId={Id}", transactionId); }

        // ticket statuses
        if (ctx.TransactionTypeDetailId > 0)
        {
            // Runs only when a positive TransactionTypeDetailId was read; otherwise TicketStatuses
            // keeps its initial value.
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionTypeDetailId", ctx.TransactionTypeDetailId, DbType.Int64);
                IEnumerable<dynamic> rows = await conn.QueryAsync(
                    "GetFlightTicketStatusOnTransactionTypeDetailId", p, commandType: CommandType.StoredProcedure);
                // Null statuses are skipped rather than mapped to 0, so the list can be shorter
                // than the number of rows returned.
                ctx.TicketStatuses = rows.ToList()
                    .Select(r => (IDictionary<string, object?>)r)
                    .Select(x => RowAccess.GetIntOrNull(x, "TicketStatus"))
                    .Where(v => v.HasValue)
                    .Select(v => v!.Value)
                    .ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "GetFlightTicketStatusOnTransactionTypeDetailId failed for ttd={Id}", ctx.TransactionTypeDetailId); }
        }

        // amend-confirm split-up rows (Flags 16 + 40)
        ctx.AmendPaid16 = await AmendConfirmHasRows(transactionId, 16);
        // The two flag checks run one after another, each on its own connection; either one reads
        // false if its call fails.
        ctx.AmendPaid40 = await AmendConfirmHasRows(transactionId, 40);

        return ctx;
    }

    /// <summary>
    /// Returns true when SelectDirectPaymentDetails returns at least one row for the transaction
    /// and flag. It returns false on no rows and on any exception, so a failure and an absence look
    /// the same to the caller.
    /// </summary>
    private async Task<bool> AmendConfirmHasRows(long transactionId, short flag)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TRANSACTIONID", transactionId, DbType.Int64);
            p.Add("@FLAG", flag, DbType.Int16);
            var rows = await conn.QueryAsync(
                "SelectDirectPaymentDetails", p, commandType: CommandType.StoredProcedure);
            return rows.ToList().Count > 0;
        }
        catch (Exception ex) { _logger.LogWarning(ex, "SelectDirectPaymentDetails (AmendConfirm) failed for TransactionId={Id} flag={Flag}", transactionId, flag); return false; }
    }

    // -------- action triggers --------

    /// <summary>
    /// Status write — updates the transaction status and the booking's cancellation status in one SP call.
    /// </summary>
    public async Task<int> UpdateTransactionAndCancellationStatus(BookingStatusChange change)
    {
        // Like the audit insert, this write has no try/catch, so exceptions reach the caller.
        // ModifiedBy fills both CreatedBy and ModifiedBy, and the date comes from the local clock
        // at call time.
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@TransactionId",                  change.TransactionId,           DbType.Int64);
        p.Add("@TransactionStatus",              change.TransactionStatus,       DbType.Int32);
        p.Add("@TransactionTypeDetailId",        change.TransactionTypeDetailId, DbType.Int32);
        p.Add("@BookingId",                      change.FlightBookingId,         DbType.Int64);
        p.Add("@AgencyId",                       change.AgencyId,                DbType.Int32);
        p.Add("@CreatedBy",                      change.ModifiedBy,              DbType.AnsiString);
        p.Add("@ModifiedBy",                     change.ModifiedBy,              DbType.AnsiString);
        p.Add("@ModifiedDate",                   DateTime.Now,                   DbType.DateTime);
        // Null remarks and a null email are sent as empty strings. ClientIPAddress is always
        // empty, and the three boolean switches below are always false.
        p.Add("@Remarks",                        change.Remarks ?? string.Empty, DbType.String);
        p.Add("@Email",                          change.Email ?? string.Empty,   DbType.AnsiString);
        p.Add("@ClientIPAddress",                string.Empty,                   DbType.AnsiString);
        p.Add("@IsRemarkPermision",              false,                          DbType.Boolean);
        p.Add("@IsAvoidPaymentDoneStatus",       false,                          DbType.Boolean);
        p.Add("@IsSplittedAmend",                false,                          DbType.Boolean);
        // Returns the affected-row count Dapper reports for the procedure.
        return await conn.ExecuteAsync("UpdateTransactionAndCancellationStatus",
            p, commandType: CommandType.StoredProcedure);
    }

    // -------- helpers --------

    /// <summary>
    /// Run a non-essential SP. The whole query is wrapped: a missing SP must never fail the detail.
    /// </summary>
    private async Task TryQuery(string sp,
        (string name, object value, DbType type)[] parms,
        Action<List<dynamic>> assign, string spLabel)
    {
        // The connection, the query and the assign callback all sit inside one catch. assign runs
        // only after the rows are fully materialized, so a throwing mapper leaves the target field
        // unchanged rather than partly set. sp is what gets executed; spLabel only names it in the
        // log.
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // Each tuple is deconstructed and added with its own DbType, so callers control the
            // exact parameter names and types.
            foreach (var (name, value, type) in parms) p.Add(name, value, type);
            IEnumerable<dynamic> rows = await conn.QueryAsync(sp, p, commandType: CommandType.StoredProcedure);
            assign(rows.ToList());
        }
        catch (Exception ex) { _logger.LogWarning(ex, "{Sp} failed in FlightBooking detail aggregate", spLabel); }
    }

    /// <summary>
    /// transactionId and flightBookingId are copied from the caller, not from the row. Most fields
    /// try several column names, and the first non-null wins. TransactionStatus prefers
    /// TransactionStatus, then bookingstatus, then 0. Its name prefers a text column, then the
    /// display name of the same numeric status. A TransactionTypeId of 0 is replaced by 1; for
    /// example 0 becomes 1 and 2 stays 2.
    /// </summary>
    private static FlightBookingHeaderDTO MapHeader(IDictionary<string, object?> d, long transactionId, long flightBookingId) => new()
    {
        TransactionId = transactionId,
        TransactionTypeDetailId = RowAccess.GetLong(d, "transactiontypedetailid"),
        FlightBookingId = flightBookingId,
        UserTransactionId = RowAccess.GetString(d, "UserTransactionId"),
        // TransactionStatus is the spec column name; fall back to the SP's bookingstatus column.
        TransactionStatus = RowAccess.GetIntOrNull(d, "TransactionStatus") ?? RowAccess.GetIntOrNull(d, "bookingstatus") ?? 0,
        TransactionStatusName = RowAccess.GetString(d, "TransactionName") ?? RowAccess.GetString(d, "TransactionStatusName") ??
                                EnumDisplay.TransactionStatusName(RowAccess.GetIntOrNull(d, "TransactionStatus") ?? RowAccess.GetIntOrNull(d, "bookingstatus")),
        Property = RowAccess.GetString(d, "Property"),
        AccountCode = RowAccess.GetString(d, "AccountCode") ?? RowAccess.GetString(d, "Accountnumber"),
        ApiName = RowAccess.GetString(d, "APIName"),
        PccHapName = RowAccess.GetString(d, "PccHapName"),
        SupplierPNR = RowAccess.GetString(d, "SupplierPNR"),
        AirlinePNR = RowAccess.GetString(d, "AirlinePNR"),
        AirlineName = RowAccess.GetString(d, "AirlineName"),
        AirlineCode = RowAccess.GetString(d, "AirlineCode"),
        GuestEmail = RowAccess.GetString(d, "Guemail") ?? RowAccess.GetString(d, "GuestEmail") ?? RowAccess.GetString(d, "Email"),
        AgencyId = RowAccess.GetInt(d, "agencyid"),
        IATABranchId = RowAccess.GetInt(d, "iatabranchid"),
        AgencyName = RowAccess.GetString(d, "Ragencyname") ?? RowAccess.GetString(d, "AgencyName"),
        MobileCountryCode = RowAccess.GetString(d, "MobileCountryCode"),
        MobileNumber = RowAccess.GetString(d, "gmobilenumber") ?? RowAccess.GetString(d, "MobileNumber"),
        TransactionDate = RowAccess.GetDateTime(d, "TransactionDate"),
        BookingType = RowAccess.GetString(d, "BookingType"),
        Origin = RowAccess.GetString(d, "Origin"),
        Destination = RowAccess.GetString(d, "Destination"),
        OrginCode = RowAccess.GetString(d, "OrginCode") ?? RowAccess.GetString(d, "OriginCode"),
        DestinationCode = RowAccess.GetString(d, "DestinationCode"),
        StartDate = RowAccess.GetDateTime(d, "Start Date") ?? RowAccess.GetDateTime(d, "Start_Date") ?? RowAccess.GetDateTime(d, "StartDate"),
        StartTime = RowAccess.GetString(d, "Start Time") ?? RowAccess.GetString(d, "Start_Time") ?? RowAccess.GetString(d, "StartTime"),
        EndDate = RowAccess.GetDateTime(d, "End Date") ?? RowAccess.GetDateTime(d, "End_Date") ?? RowAccess.GetDateTime(d, "EndDate"),
        EndTime = RowAccess.GetString(d, "End Time") ?? RowAccess.GetString(d, "End_Time") ?? RowAccess.GetString(d, "EndTime"),
        BookedFrom = RowAccess.GetString(d, "BookedFrom"),
        ClientIPAddress = RowAccess.GetString(d, "ClientIPAddress"),
        DeviceUsed = RowAccess.GetString(d, "gdevice") ?? RowAccess.GetString(d, "DeviceUsed"),
        BookingThrough = RowAccess.GetString(d, "bookingval") ?? RowAccess.GetString(d, "BookingThrough") ??
                         RowAccess.GetString(d, "SourceInfo") ?? RowAccess.GetString(d, "MetaSearch"),
        CustomerRemark = RowAccess.GetString(d, "customerremark") ?? RowAccess.GetString(d, "CustomerRemark"),
        LastTicketDate = RowAccess.GetDateTime(d, "lastticketdate") ?? RowAccess.GetDateTime(d, "LastTicketDate"),
        FareType = RowAccess.GetString(d, "FareType") ?? NullIfEmpty(EnumDisplay.RefundTypeName(RowAccess.GetIntOrNull(d, "refundtype"))),
        PccDetail = RowAccess.GetString(d, "PccDetail") ?? RowAccess.GetString(d, "PCC"),
        TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
        BookedBy = RowAccess.GetString(d, "BookedBy") ?? RowAccess.GetString(d, "CreatedBy"),
        TicketedBy = RowAccess.GetString(d, "TicketedBy"),
        TransactionTypeId = RowAccess.GetInt(d, "TransactionTypeId") is 0 ? (int)TransactionType.Flight : RowAccess.GetInt(d, "TransactionTypeId"),
    };

    /// <summary>
    /// Codes prefer StartPoint and EndPoint. The final Origin and Destination fallbacks can fill
    /// both the code and the name fields. Cabin tries Cabin and CabinType, then a display name
    /// derived from FlightClass or BookingClass. Status tries the Status text, then the display
    /// name of the numeric BookingStatus, then SegmentStatus. NullIfEmpty lets an empty display
    /// name fall through to the next candidate.
    /// </summary>
    private static FlightItinerarySegmentDTO MapSegment(IDictionary<string, object?> d) => new()
    {
        SegmentNumber = RowAccess.GetInt(d, "SegmentNumber"),
        AirlineCode = RowAccess.GetString(d, "AirlineCode") ?? RowAccess.GetString(d, "MarketingCarrier"),
        AirlineName = RowAccess.GetString(d, "AirlineName") ?? RowAccess.GetString(d, "AirLine") ?? RowAccess.GetString(d, "MarketingCarrierName"),
        FlightNumber = RowAccess.GetString(d, "FlightNumber") ?? RowAccess.GetString(d, "FlightCode"),
        OriginCode = RowAccess.GetString(d, "StartPoint") ?? RowAccess.GetString(d, "OrginCode") ?? RowAccess.GetString(d, "OriginCode") ?? RowAccess.GetString(d, "Origin"),
        OriginName = RowAccess.GetString(d, "OriginName") ?? RowAccess.GetString(d, "OrginCity") ?? RowAccess.GetString(d, "Origin"),
        DestinationCode = RowAccess.GetString(d, "EndPoint") ?? RowAccess.GetString(d, "DestinationCode") ?? RowAccess.GetString(d, "Destination"),
        DestinationName = RowAccess.GetString(d, "DestinationName") ?? RowAccess.GetString(d, "DestinationCity") ?? RowAccess.GetString(d, "Destination"),
        DepartureTime = RowAccess.GetDateTime(d, "DepartureDateTime") ?? RowAccess.GetDateTime(d, "StartDate") ?? RowAccess.GetDateTime(d, "DepartDate") ?? RowAccess.GetDateTime(d, "Start Date"),
        ArrivalTime = RowAccess.GetDateTime(d, "ArrivalDateTime") ?? RowAccess.GetDateTime(d, "ArrivalDate") ?? RowAccess.GetDateTime(d, "EndDate") ?? RowAccess.GetDateTime(d, "End Date"),
        BookingClass = RowAccess.GetString(d, "BookingClass") ?? RowAccess.GetString(d, "FlightClass") ?? RowAccess.GetString(d, "Class"),
        Cabin = RowAccess.GetString(d, "Cabin") ?? RowAccess.GetString(d, "CabinType") ??
                NullIfEmpty(EnumDisplay.CabinName(RowAccess.GetString(d, "FlightClass") ?? RowAccess.GetString(d, "BookingClass"))),
        FareBasis = RowAccess.GetString(d, "FareBasis"),
        Status = RowAccess.GetString(d, "Status") ?? NullIfEmpty(EnumDisplay.TransactionStatusName(RowAccess.GetIntOrNull(d, "BookingStatus"))) ?? RowAccess.GetString(d, "SegmentStatus"),
        AirlinePNR = RowAccess.GetString(d, "AirlinePNR"),
        OperatingCarrier = RowAccess.GetString(d, "OperatingCarrier") ?? RowAccess.GetString(d, "CodeShareAirlineName") ?? RowAccess.GetString(d, "CodeShareAirline"),
        AircraftType = RowAccess.GetString(d, "AircraftType") ?? RowAccess.GetString(d, "AircraftName") ?? RowAccess.GetString(d, "AircraftCode") ?? RowAccess.GetString(d, "Equipment"),
        Baggage = RowAccess.GetString(d, "Baggage") ?? RowAccess.GetString(d, "BaggageInfo") ?? RowAccess.GetString(d, "BaggageData"),
        Duration = RowAccess.GetString(d, "Duration") ?? RowAccess.GetString(d, "SegmentDuration") ?? RowAccess.GetString(d, "DurationPerLeg") ?? RowAccess.GetString(d, "FlightDuration"),
    };

    /// <summary>
    /// PaxType tries the "Passenger Type" column (with a space), then PaxType, then the display
    /// name of the numeric PassengerType. TicketStatus prefers the enum name of a numeric value and
    /// falls back to the raw text. The fare amounts stay null when absent, and the passenger-based
    /// fare summary treats null as zero.
    /// </summary>
    private static FlightPassengerDTO MapPassenger(IDictionary<string, object?> d) => new()
    {
        PassengerId = RowAccess.GetLong(d, "PassengerId"),
        PaxType = RowAccess.GetString(d, "Passenger Type") ?? RowAccess.GetString(d, "PaxType") ?? NullIfEmpty(EnumDisplay.PassengerTypeName(RowAccess.GetIntOrNull(d, "PassengerType"))),
        Title = RowAccess.GetString(d, "Title"),
        FirstName = RowAccess.GetString(d, "FirstName"),
        LastName = RowAccess.GetString(d, "LastName"),
        DateOfBirth = RowAccess.GetDateTime(d, "DateOfBirth") ?? RowAccess.GetDateTime(d, "DOB"),
        // SP returns Gender as the letter 'M'/'F'; expand to "Male"/"Female".
        Gender = ExpandGender(RowAccess.GetString(d, "Gender")),
        Nationality = RowAccess.GetString(d, "Nationality") ?? RowAccess.GetString(d, "Citizenship"),
        PassportNumber = RowAccess.GetString(d, "PassportNumber") ?? RowAccess.GetString(d, "PassportNo"),
        PassportExpiry = RowAccess.GetDateTime(d, "PassportExpiry") ?? RowAccess.GetDateTime(d, "PassportExpiryDate"),
        TicketNumber = RowAccess.GetString(d, "TicketNumber") ?? RowAccess.GetString(d, "TicketNo"),
        TicketStatus = NullIfEmpty(EnumDisplay.Name<TicketingStatus>(RowAccess.GetIntOrNull(d, "TicketStatus"))) ?? RowAccess.GetString(d, "TicketStatus"),
        Email = RowAccess.GetString(d, "Email"),
        MobileNumber = RowAccess.GetString(d, "MobileNumber") ?? RowAccess.GetString(d, "Mobile"),
        FrequentFlyerNumber = RowAccess.GetString(d, "FrequentFlyerNumber") ?? RowAccess.GetString(d, "FrequentFlyerNo") ?? RowAccess.GetString(d, "FFNumber"),
        FrequentFlyerAirline = RowAccess.GetString(d, "FrequentFlyerAirline") ?? RowAccess.GetString(d, "FFAirline"),
        FareAmount = RowAccess.GetDecimalOrNull(d, "FareAmount") ?? RowAccess.GetDecimalOrNull(d, "BaseFare"),
        TaxAmount = RowAccess.GetDecimalOrNull(d, "TaxAmount") ?? RowAccess.GetDecimalOrNull(d, "Tax"),
        TotalAmount = RowAccess.GetDecimalOrNull(d, "TotalAmount"),
    };

    /// <summary>
    /// PaymentId and Amount fall back when the value is zero, not when it is null: a PaymentId of 0
    /// uses Id, and an Amount of 0 uses TotalAmount (Amount 0 and TotalAmount 250 give 250).
    /// PaymentMode prefers the display name of the numeric mode, then the FOP text. The gateway
    /// name prefers text columns, then the display name for the gateway id.
    /// </summary>
    private static FlightPaymentDTO MapPayment(IDictionary<string, object?> d) => new()
    {
        PaymentId = RowAccess.GetLong(d, "PaymentId") != 0 ? RowAccess.GetLong(d, "PaymentId") : RowAccess.GetLong(d, "Id"),
        PaymentDate = RowAccess.GetDateTime(d, "PaymentDate") ?? RowAccess.GetDateTime(d, "TransactionDate"),
        PaymentMode = NullIfEmpty(EnumDisplay.PaymentModeName(RowAccess.GetIntOrNull(d, "PaymentMode"))) ?? RowAccess.GetString(d, "FOP"),
        PaymentGatewayName = RowAccess.GetString(d, "PaymentGatewayName") ?? RowAccess.GetString(d, "GatewayName") ?? NullIfEmpty(EnumDisplay.PaymentGatewayName(RowAccess.GetIntOrNull(d, "PaymentGatewayId"))),
        TransactionReference = RowAccess.GetString(d, "TransactionReference") ?? RowAccess.GetString(d, "GatewayTransactionId") ?? RowAccess.GetString(d, "ReferenceNumber"),
        Status = RowAccess.GetString(d, "Status") ?? NullIfEmpty(EnumDisplay.PaymentStatusName(RowAccess.GetIntOrNull(d, "PaymentStatus"))),
        Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "TotalAmount"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
        Remarks = RowAccess.GetString(d, "Remarks") ?? RowAccess.GetString(d, "Comments"),
    };

    /// <summary>
    /// Amount takes the first non-zero of Amount, fare and Price. Example: 0, 0 and 40 give 40; if
    /// all are zero, the result is Price's value, which is 0.
    /// </summary>
    private static FlightExtraItemDTO MapExtra(IDictionary<string, object?> d) => new()
    {
        ItemName = RowAccess.GetString(d, "ItemName") ?? RowAccess.GetString(d, "ExtrasName") ?? RowAccess.GetString(d, "Name") ?? RowAccess.GetString(d, "ExtraName"),
        Description = RowAccess.GetString(d, "Description") ?? RowAccess.GetString(d, "Details"),
        PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "PassName"),
        Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount")
                  : RowAccess.GetDecimal(d, "fare") != 0 ? RowAccess.GetDecimal(d, "fare")
                  : RowAccess.GetDecimal(d, "Price"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
    };

    /// <summary>
    /// GstAmount stays null when neither casing of the column yields a value; every other field
    /// takes its first non-null candidate.
    /// </summary>
    private static FlightGSTItemDTO MapGst(IDictionary<string, object?> d) => new()
    {
        PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "Name"),
        GstNumber = RowAccess.GetString(d, "GSTNumber") ?? RowAccess.GetString(d, "GstNumber") ?? RowAccess.GetString(d, "GSTRegistrationNo"),
        CompanyName = RowAccess.GetString(d, "CompanyName") ?? RowAccess.GetString(d, "GSTCompany") ?? RowAccess.GetString(d, "RegisteredName"),
        Address = RowAccess.GetString(d, "Address") ?? RowAccess.GetString(d, "GSTAddress") ?? RowAccess.GetString(d, "RegisteredAddress"),
        GstAmount = RowAccess.GetDecimalOrNull(d, "GSTAmount") ?? RowAccess.GetDecimalOrNull(d, "GstAmount"),
    };

    /// <summary>
    /// When neither name column is present, FirstName and LastName are joined with a space and
    /// trimmed, so a row missing both gives an empty string, not null. Segment likewise falls back
    /// to "Origin → Destination" built from the two columns.
    /// </summary>
    private static FlightSeatItemDTO MapSeat(IDictionary<string, object?> d) => new()
    {
        PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "PassName") ??
                        $"{RowAccess.GetString(d, "FirstName")} {RowAccess.GetString(d, "LastName")}".Trim(),
        Segment = RowAccess.GetString(d, "Segment") ?? RowAccess.GetString(d, "Leg") ??
                  $"{RowAccess.GetString(d, "Origin")} → {RowAccess.GetString(d, "Destination")}".Trim(),
        SeatNumber = RowAccess.GetString(d, "SeatNumber") ?? RowAccess.GetString(d, "Seat"),
        Amount = RowAccess.GetDecimalOrNull(d, "Amount") ?? RowAccess.GetDecimalOrNull(d, "SeatPrice") ?? RowAccess.GetDecimalOrNull(d, "SeatCharge"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
    };

    /// <summary>
    /// Unlike seats, Segment has no Leg fallback. GetDetail filters meal rows on the MealCode,
    /// MealName and Amount values produced here.
    /// </summary>
    private static FlightMealItemDTO MapMeal(IDictionary<string, object?> d) => new()
    {
        PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "PassName") ??
                        $"{RowAccess.GetString(d, "FirstName")} {RowAccess.GetString(d, "LastName")}".Trim(),
        Segment = RowAccess.GetString(d, "Segment") ?? $"{RowAccess.GetString(d, "Origin")} → {RowAccess.GetString(d, "Destination")}".Trim(),
        MealCode = RowAccess.GetString(d, "MealCode") ?? RowAccess.GetString(d, "Ssrcode") ?? RowAccess.GetString(d, "Code"),
        MealName = RowAccess.GetString(d, "MealName") ?? RowAccess.GetString(d, "SsrDescription") ?? RowAccess.GetString(d, "Description"),
        Amount = RowAccess.GetDecimalOrNull(d, "Amount") ?? RowAccess.GetDecimalOrNull(d, "Ssrprice") ?? RowAccess.GetDecimalOrNull(d, "MealCharge"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "SSrcurrency") ?? RowAccess.GetString(d, "CurrencyCode"),
    };

    /// <summary>
    /// Weight is kept as text, not parsed. Amount tries four price columns and stays null only when
    /// none yields a value; GetDetail's filter relies on that null.
    /// </summary>
    private static FlightBaggageItemDTO MapBaggage(IDictionary<string, object?> d) => new()
    {
        PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "PassName") ??
                        $"{RowAccess.GetString(d, "FirstName")} {RowAccess.GetString(d, "LastName")}".Trim(),
        Segment = RowAccess.GetString(d, "Segment") ?? $"{RowAccess.GetString(d, "Origin")} → {RowAccess.GetString(d, "Destination")}".Trim(),
        BaggageType = RowAccess.GetString(d, "BaggageType") ?? RowAccess.GetString(d, "Type"),
        Weight = RowAccess.GetString(d, "Weight") ?? RowAccess.GetString(d, "BaggageWeight"),
        Amount = RowAccess.GetDecimalOrNull(d, "Amount") ?? RowAccess.GetDecimalOrNull(d, "Price") ?? RowAccess.GetDecimalOrNull(d, "BookedPrice") ?? RowAccess.GetDecimalOrNull(d, "BaggageCharge"),
        Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
    };

    /// <summary>
    /// Code and description accept several casings of the same column names; Status tries Status,
    /// BookedStatus and StatusCode in that order.
    /// </summary>
    private static FlightSSRItemDTO MapSSR(IDictionary<string, object?> d) => new()
    {
        PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "PassName") ??
                        $"{RowAccess.GetString(d, "FirstName")} {RowAccess.GetString(d, "LastName")}".Trim(),
        Segment = RowAccess.GetString(d, "Segment") ?? $"{RowAccess.GetString(d, "Origin")} → {RowAccess.GetString(d, "Destination")}".Trim(),
        SsrCode = RowAccess.GetString(d, "SSRCode") ?? RowAccess.GetString(d, "Ssrcode") ?? RowAccess.GetString(d, "Code"),
        SsrDescription = RowAccess.GetString(d, "SSRDescription") ?? RowAccess.GetString(d, "SsrDescription") ?? RowAccess.GetString(d, "Description"),
        Status = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "BookedStatus") ?? RowAccess.GetString(d, "StatusCode"),
    };

    /// <summary>
    /// AncillaryId is read directly with no fallback column; type and remark each accept a shorter
    /// alternative name.
    /// </summary>
    private static FlightAncillaryItemDTO MapAncillary(IDictionary<string, object?> d) => new()
    {
        AncillaryId = RowAccess.GetLong(d, "AncillaryId"),
        AncillaryType = RowAccess.GetString(d, "AncillaryType") ?? RowAccess.GetString(d, "Type"),
        AncillaryRemark = RowAccess.GetString(d, "AncillaryRemark") ?? RowAccess.GetString(d, "Remark"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
        CreatedBy = RowAccess.GetString(d, "CreatedBy"),
    };

    /// <summary>
    /// The ?? operator skips only null, so display-name results pass through here to turn an empty
    /// string into null and let the next candidate apply.
    /// </summary>
    private static string? NullIfEmpty(string? s) => string.IsNullOrEmpty(s) ? null : s;
    /// <summary>
    /// The value is trimmed and upper-cased before matching, so " m" gives "Male" and a
    /// whitespace-only value gives null. Any other value is returned as originally given,
    /// untrimmed; for example "U" stays "U".
    /// </summary>
    private static string? ExpandGender(string? g) => g?.Trim().ToUpperInvariant() switch
    {
        "M" => "Male",
        "F" => "Female",
        "O" => "Other",
        "" or null => null,
        _ => g,
    };

    private static FlightIndividualFareDTO MapIndividualFare(IDictionary<string, object?> d)
    {
        // PassengerType is read once and used for both the numeric value and its display name.
        int pt = RowAccess.GetInt(d, "PassengerType");
        // PaxCount defaults to 1 when the column yields null. Tax prefers AirlineTax over Tax, and
        // the remaining optional amounts default to 0.
        return new FlightIndividualFareDTO
        {
            PassengerType = pt,
            PassengerTypeName = EnumDisplay.PassengerTypeName(pt),
            PaxCount = RowAccess.GetIntOrNull(d, "PaxCount") ?? 1,
            // AirlineTax first, Tax second.
            BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
            Tax = RowAccess.GetDecimalOrNull(d, "AirlineTax") ?? RowAccess.GetDecimalOrNull(d, "Tax") ?? 0m,
            Markup = RowAccess.GetDecimalOrNull(d, "Markup") ?? 0m,
            Discount = RowAccess.GetDecimalOrNull(d, "Discount") ?? 0m,
            TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
            SupplierCommission = RowAccess.GetDecimalOrNull(d, "SupplierCommission") ?? 0m,
            Currency = RowAccess.GetString(d, "Currency"),
        };
    }

    /// <summary>
    /// Id uses HistoryID unless that value is zero, in which case it falls back to the lower-case
    /// id column.
    /// </summary>
    private static FlightEditHistoryItemDTO MapEditHistory(IDictionary<string, object?> d) => new()
    {
        Id = RowAccess.GetLong(d, "HistoryID") != 0 ? RowAccess.GetLong(d, "HistoryID") : RowAccess.GetLong(d, "id"),
        ActionPerformed = RowAccess.GetString(d, "ActionPerformed"),
        TransactionName = RowAccess.GetString(d, "TransactionName"),
        ModifiedBy = RowAccess.GetString(d, "ModifiedBy"),
        ModifiedOn = RowAccess.GetDateTime(d, "ModifiedOn"),
        Remarks = RowAccess.GetString(d, "Remarks"),
    };
}
