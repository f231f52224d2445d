/*
 * Builds the admin detail view of one activity booking by running a series of independent
 * stored-procedure reads and mapping each result row onto a section of ActivityBookingDetailDTO.
 * GetDetail drives the sequence: four calls to sp_ActivityTransactionManagement that differ only
 * by DataKind, then the payment-gateway, GST and VAT procedures. Each read uses its own
 * short-lived connection from the injected factory. Every read is wrapped so that a failure logs a
 * warning and leaves its section at the DTO's default, so the caller always gets a DTO back,
 * possibly only partly filled. The static Map methods read columns by name through RowAccess, and
 * many of them try a second column name when the first read gives null or zero.
 */
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.ActivityBooking
{
    public class ActivityBookingRepository : IActivityBookingRepository
    {
        /// <summary>
        /// Both dependencies come from the constructor and the repository keeps no other state, so
        /// separate GetDetail calls share nothing but the factory and the logger.
        /// </summary>
        private readonly IDbConnectionFactory _connectionFactory; private readonly ILogger<ActivityBookingRepository> _logger;
        // DataKind values for sp_ActivityTransactionManagement.
        private const int DkBooking = 1, DkItinerary = 2, DkPassenger = 3, DkPayment = 4;

        public ActivityBookingRepository(IDbConnectionFactory cf, ILogger<ActivityBookingRepository> logger) { _connectionFactory = cf; _logger = logger; }

        /// <summary>
        /// Runs the sections strictly one after another, awaiting each before the next starts.
        /// transactionTypeDetailId drives no query and is only copied into the header. A failing
        /// section never stops the later ones.
        /// </summary>
        public async Task<ActivityBookingDetailDTO> GetDetail(long transactionId, long transactionTypeDetailId)
        {
            // Every section starts at whatever the DTO constructor sets, and each step below
            // overwrites only its own property.
            var dto = new ActivityBookingDetailDTO();

            // 1) Header — DataKind 1
            var h = await QueryActivitySpFirst(transactionId, DkBooking);
            // If the header row is missing or its query failed, h is null and Header keeps its
            // default.
            if (h != null) dto.Header = MapHeader(h, transactionId, transactionTypeDetailId);

            // 2) Event / itinerary — DataKind 2
            var it = await QueryActivitySpFirst(transactionId, DkItinerary);
            if (it != null) dto.Event = MapEvent(it);

            // 3) Passengers — DataKind 3 (multiple rows)
            var paxRows = await QueryActivitySpAll(transactionId, DkPassenger);
            // QueryActivitySpAll returns an empty list on failure, so Passengers is set to an
            // empty list rather than left unset; rows keep the procedure's order.
            dto.Passengers = paxRows.Select(MapPassenger).ToList();

            // 4) Fare summary — DataKind 4 (first row only)
            var fr = await QueryActivitySpFirst(transactionId, DkPayment);
            // Only the first DataKind 4 row is mapped, and any further rows are ignored.
            if (fr != null) dto.FareSummary = MapFare(fr);

            // 5) Payment — SelectActivityPaymentgatewayDeatail (PG attempt rows)
            try
            {
                // The connection is disposed at the end of this try block, whether the call
                // succeeds or throws.
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                // Here the transaction id is sent as a string, while the GST and VAT calls below
                // send it as Int64.
                p.Add("@TransactionId ", transactionId.ToString(), DbType.String);
                var prows = (await conn.QueryAsync("SelectActivityPaymentgatewayDeatail", p, commandType: CommandType.StoredProcedure)).ToList();
                // Dapper's untyped rows implement IDictionary<string, object>, which the cast
                // relies on; each gateway attempt row becomes one ActivityPaymentDTO.
                dto.Payments = prows.Select(r => MapPayment((System.Collections.Generic.IDictionary<string, object>)r)).ToList();
            }
            catch (System.Exception ex)
            {
                // On failure Payments keeps its initial value and the GST and VAT sections still
                // run.
                _logger.LogWarning(ex, "SelectActivityPaymentgatewayDeatail failed for TransactionId={Id}", transactionId);
            }
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                // The same value is stamped as TransactionTypeId by MapHeader.
                p.Add("@TransactionTypeId", (int)TransactionType.Activities, DbType.Int32);
                p.Add("@TransactionId ", transactionId, DbType.Int64);
                var grows = (await conn.QueryAsync("SelectGSTDetais", p, commandType: CommandType.StoredProcedure)).ToList();
                dto.Gst = grows.Select(r => MapGst((System.Collections.Generic.IDictionary<string, object>)r)).ToList();
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "SelectGSTDetais (activity) failed");
            }
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionId ", transactionId, DbType.Int64);
                var vrows = (await conn.QueryAsync("SelectVATDetailsOfTransaction", p, commandType: CommandType.StoredProcedure)).ToList();
                // Only the first VAT row is used; when the procedure returns no rows, Vat is left
                // unset.
                if (vrows.Count > 0)
                {
                    var d = (System.Collections.Generic.IDictionary<string, object>)vrows[0];
                    // Each decimal read is cast to double to fit the VAT DTO, so decimal values
                    // beyond double precision are rounded.
                    dto.Vat = new ActivityVATSummaryDTO { TotalInputVAT = (double)RowAccess.GetDecimal(d, "TotalInputVAT"), TotalOutputVAT = (double)RowAccess.GetDecimal(d, "TotalOutputVAT"), SupplierVATAmount = (double)RowAccess.GetDecimal(d, "SupplierVATAmount"), MarkupVATAmount = (double)RowAccess.GetDecimal(d, "MarkupVATAmount"), PGVatAmount = (double)RowAccess.GetDecimal(d, "PGVatAmount") };
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "SelectVATDetailsOfTransaction (activity) failed");
            }

            // Returned even when every query failed, in which case only defaults and an empty
            // passenger list are present.
            return dto;
        }

        // Reads the first row as an IDictionary<string, object> keyed by column name.
        private async Task<System.Collections.Generic.IDictionary<string, object>> QueryActivitySpFirst(long transactionId, int dataKind)
        {
            // Any exception is logged and turned into null, the same result as an empty result
            // set, so callers cannot tell a failed query from a missing row.
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionID", transactionId, DbType.Int64);
                p.Add("@DataKind", dataKind, DbType.Int32);
                // QueryFirstOrDefaultAsync reads only the first row and yields null when the
                // procedure returns none.
                dynamic row = await conn.QueryFirstOrDefaultAsync("sp_ActivityTransactionManagement", p, commandType: CommandType.StoredProcedure);
                return row == null ? null : (System.Collections.Generic.IDictionary<string, object>)row;
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "sp_ActivityTransactionManagement failed for DataKind={Kind} TransactionId={Id}", dataKind, transactionId);
                return null;
            }
        }

        /// <summary>
        /// Same procedure call as QueryActivitySpFirst but keeps every row; on any exception it
        /// logs and returns a new empty list, never null.
        /// </summary>
        private async Task<System.Collections.Generic.List<System.Collections.Generic.IDictionary<string, object>>> QueryActivitySpAll(long transactionId, int dataKind)
        {
            try
            {
                using var conn = _connectionFactory.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionID", transactionId, DbType.Int64);
                p.Add("@DataKind", dataKind, DbType.Int32);
                var rows = await conn.QueryAsync("sp_ActivityTransactionManagement", p, commandType: CommandType.StoredProcedure);
                // Each untyped Dapper row is cast to its dictionary form and materialised, so the
                // rows are fully read before the connection is disposed.
                return rows.Cast<System.Collections.Generic.IDictionary<string, object>>().ToList();
            }
            catch (System.Exception ex)
            {
                _logger.LogWarning(ex, "sp_ActivityTransactionManagement failed for DataKind={Kind} TransactionId={Id}", dataKind, transactionId);
                return new System.Collections.Generic.List<System.Collections.Generic.IDictionary<string, object>>();
            }
        }

        /// <summary>
        /// Builds the header from the DataKind 1 row plus the two ids the caller passed in. String
        /// and date fields take the first non-null of two column spellings via ??, and the integer
        /// ids fall back to the lowercase column when the first read gives 0; for example, AgencyId
        /// 0 with agencyid 42 yields 42. Property and TransactionTypeId are fixed constants.
        /// </summary>
        private static ActivityBookingHeaderDTO MapHeader(System.Collections.Generic.IDictionary<string, object> d, long transactionId, long ttdId)
            => new ActivityBookingHeaderDTO
            {
                TransactionId = transactionId,
                TransactionTypeDetailId = ttdId,
                UserTransactionId = RowAccess.GetString(d, "UserTransactionId"),
                TransactionStatus = RowAccess.GetInt(d, "TransactionStatus"),
                TransactionStatusName = RowAccess.GetString(d, "TransactionName") ?? RowAccess.GetString(d, "TransactionStatusName"),
                Property = "Activity",
                ApiName = RowAccess.GetString(d, "APIName"),
                ActivityName = RowAccess.GetString(d, "ActivityName"),
                ActivityCode = RowAccess.GetString(d, "ActivityCode"),
                BookingReference = RowAccess.GetString(d, "BookingRefrence"),
                ClientReference = RowAccess.GetString(d, "CleintRefrence") ?? RowAccess.GetString(d, "cleintrefrence"),
                Country = RowAccess.GetString(d, "ActivityCountry") ?? RowAccess.GetString(d, "Country"),
                Destination = RowAccess.GetString(d, "Destination") ?? RowAccess.GetString(d, "Location"),
                AgencyId = (RowAccess.GetInt(d, "AgencyId") != 0) ? RowAccess.GetInt(d, "AgencyId") : RowAccess.GetInt(d, "agencyid"),
                IATABranchId = (RowAccess.GetInt(d, "IATABranchId") != 0) ? RowAccess.GetInt(d, "IATABranchId") : RowAccess.GetInt(d, "iatabranchid"),
                AgencyName = RowAccess.GetString(d, "AgencyName") ?? RowAccess.GetString(d, "Customer"),
                AccountNumber = RowAccess.GetString(d, "Accountnumber") ?? RowAccess.GetString(d, "AccountNumber"),
                GuestEmail = RowAccess.GetString(d, "Email"),
                MobileCountryCode = RowAccess.GetString(d, "MobileCountryCode"),
                MobileNumber = RowAccess.GetString(d, "PhoneNumber") ?? RowAccess.GetString(d, "MobileNumber"),
                SecMobileCountryCode = RowAccess.GetString(d, "SecMobileCountryCode"),
                SecMobileNumber = RowAccess.GetString(d, "SecMobileNumber"),
                TransactionDate = RowAccess.GetDateTime(d, "TransactionDate"),
                CancellationDate = RowAccess.GetDateTime(d, "CancellationDate"),
                LastCancellationDate = RowAccess.GetDateTime(d, "LastFreeCancellationDate"),
                Device = RowAccess.GetString(d, "Device"),
                ClientIPAddress = RowAccess.GetString(d, "ClientIPAddress"),
                InventorySupplierName = RowAccess.GetString(d, "InventorySupplierName"),
                ServiceTypeName = RowAccess.GetString(d, "ServiceTypeName"),
                CustomerRemark = RowAccess.GetString(d, "CustomerRemark") ?? RowAccess.GetString(d, "customerremark"),
                SpecialRequest = RowAccess.GetString(d, "SpecialRequest"),
                TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
                Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
                BookedBy = RowAccess.GetString(d, "BookedBy") ?? RowAccess.GetString(d, "CreatedBy"),
                TransactionTypeId = (int)TransactionType.Activities
            };

        // DataKind 2 — itinerary details incl. dates, booking refs, cancellation, search
        // window, policy/extras.
        private static ActivityEventDTO MapEvent(System.Collections.Generic.IDictionary<string, object> d)
        {
            var ev = new ActivityEventDTO
            {
                ActivityName = RowAccess.GetString(d, "ActivityName"),
                ActivityCode = RowAccess.GetString(d, "ActivityCode"),
                ActivityDate = RowAccess.GetDateTime(d, "ActivityDate"),
                Description = RowAccess.GetString(d, "Description")
            };
            // ConfirmationNumber prefers BookingRefrence, so it matches BookingReference whenever
            // that column is non-null; the ConfirmationNumber column is only a fallback.
            ev.ConfirmationNumber = RowAccess.GetString(d, "BookingRefrence") ?? RowAccess.GetString(d, "ConfirmationNumber");
            ev.ImageUrl = RowAccess.GetString(d, "ImageURL") ?? RowAccess.GetString(d, "Image");
            ev.BookingReference = RowAccess.GetString(d, "BookingRefrence");
            ev.ClientReference = RowAccess.GetString(d, "CleintRefrence");
            ev.SearchDateFrom = RowAccess.GetDateTime(d, "SearchDateFrom");
            ev.SearchDateTo = RowAccess.GetDateTime(d, "SearchDateTo");
            // The OpDatefrom and OpDateTo spellings are tried before OperationDateFrom and
            // OperationDateTo.
            ev.OperationDateFrom = RowAccess.GetDateTime(d, "OpDatefrom") ?? RowAccess.GetDateTime(d, "OperationDateFrom");
            ev.OperationDateTo = RowAccess.GetDateTime(d, "OpDateTo") ?? RowAccess.GetDateTime(d, "OperationDateTo");
            ev.CancellationDate = RowAccess.GetDateTime(d, "CancellationDate");
            ev.CancellationAmount = RowAccess.GetDecimalOrNull(d, "CancellationAmount");
            ev.BookedCurrency = RowAccess.GetString(d, "BookedCurrency");
            ev.CancellationPolicy = RowAccess.GetString(d, "CancellationPolicy");
            ev.Extras = RowAccess.GetString(d, "Extras");
            return ev;
        }

        /// <summary>
        /// One DTO per DataKind 3 row; every field comes from a single column, with no fallbacks.
        /// </summary>
        private static ActivityPassengerDTO MapPassenger(System.Collections.Generic.IDictionary<string, object> d)
            => new ActivityPassengerDTO
            {
                PassengerId = RowAccess.GetLong(d, "PassengerId"),
                Title = RowAccess.GetString(d, "Title"),
                GuestName = RowAccess.GetString(d, "GuestName"),
                Nationality = RowAccess.GetString(d, "Nationality"),
                PassengerType = RowAccess.GetString(d, "PassengerType"),
                Age = RowAccess.GetInt(d, "Age"),
                PaxCount = RowAccess.GetInt(d, "PaxCount"),
                TicketStatus = RowAccess.GetString(d, "TicketStatus")
            };

        /// <summary>
        /// Each field tries its column names in order and takes the first non-null value for
        /// strings and dates, or the first non-zero value for PaymentId and Amount. For example,
        /// Amount 0 with TotalAmount 250 maps to 250. TransactionReference checks three columns.
        /// </summary>
        private static ActivityPaymentDTO MapPayment(System.Collections.Generic.IDictionary<string, object> d)
            => new ActivityPaymentDTO
            {
                PaymentId = RowAccess.GetLong(d, "PaymentId") != 0 ? RowAccess.GetLong(d, "PaymentId") : RowAccess.GetLong(d, "Id"),
                PaymentDate = RowAccess.GetDateTime(d, "PaymentDate") ?? RowAccess.GetDateTime(d, "TransactionDate"),
                PaymentMode = RowAccess.GetString(d, "PaymentMode") ?? RowAccess.GetString(d, "Payment Method"),
                PaymentGatewayName = RowAccess.GetString(d, "PaymentGateWayName") ?? RowAccess.GetString(d, "PaymentGatewayName"),
                TransactionReference = RowAccess.GetString(d, "TransactionReference") ?? RowAccess.GetString(d, "PGReferenceNumber") ?? RowAccess.GetString(d, "GatewayTransactionId"),
                Status = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "PaymentStatus"),
                Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "TotalAmount"),
                Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode"),
                Remarks = RowAccess.GetString(d, "Remarks") ?? RowAccess.GetString(d, "Comments")
            };

        /// <summary>
        /// Markup and Discount prefer CompanyCommission and CompanyDiscount and fall back to Markup
        /// and Discount only when those read as 0. AgentMarkup comes from AgentServiceCharge and
        /// ServiceCharge from AgencyCommission. NetAmount and SupplierTotal read the same column,
        /// so they are always equal.
        /// </summary>
        private static ActivityFareSummaryDTO MapFare(System.Collections.Generic.IDictionary<string, object> d)
            => new ActivityFareSummaryDTO
            {
                BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
                Tax = RowAccess.GetDecimal(d, "Tax"),
                SupplierTotal = RowAccess.GetDecimal(d, "SupplierTotal"),
                Markup = RowAccess.GetDecimal(d, "CompanyCommission") != 0 ? RowAccess.GetDecimal(d, "CompanyCommission") : RowAccess.GetDecimal(d, "Markup"),
                Discount = RowAccess.GetDecimal(d, "CompanyDiscount") != 0 ? RowAccess.GetDecimal(d, "CompanyDiscount") : RowAccess.GetDecimal(d, "Discount"),
                AgentMarkup = RowAccess.GetDecimal(d, "AgentServiceCharge"),
                AgentDiscount = RowAccess.GetDecimal(d, "AgentDiscount"),
                ServiceCharge = RowAccess.GetDecimal(d, "AgencyCommission"),
                TransactionCharge = RowAccess.GetDecimal(d, "TransactionCharge"),
                GstVatAmount = RowAccess.GetDecimal(d, "GstVatAmount"),
                PromoCodeAmount = RowAccess.GetDecimal(d, "PromoCodeAmount"),
                CouponCode = RowAccess.GetString(d, "CouponCode"),
                RedeemPointAmount = RowAccess.GetDecimal(d, "RedeemPointAmount"),
                NetAmount = RowAccess.GetDecimal(d, "SupplierTotal"),
                TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
                BookedConversionRate = RowAccess.GetDecimal(d, "BookedConvertionRate"),
                BookedCurrency = RowAccess.GetString(d, "BookedCurrency"),
                Currency = RowAccess.GetString(d, "Currency"),
                PGReferenceNumber = RowAccess.GetString(d, "PGReferenceNumber")
            };

        /// <summary>
        /// GstAmount chains two nullable reads and stays null only when both GSTAmount and
        /// GstAmount give null; GstNumber tries three column names in order.
        /// </summary>
        private static ActivityGSTItemDTO MapGst(System.Collections.Generic.IDictionary<string, object> d)
            => new ActivityGSTItemDTO
            {
                PassengerName = RowAccess.GetString(d, "PassengerName") ?? RowAccess.GetString(d, "Name"),
                GstNumber = RowAccess.GetString(d, "GSTNumber") ?? RowAccess.GetString(d, "GstNumber") ?? RowAccess.GetString(d, "GSTRegistrationNo"),
                CompanyName = RowAccess.GetString(d, "CompanyName") ?? RowAccess.GetString(d, "RegisteredName"),
                Address = RowAccess.GetString(d, "Address") ?? RowAccess.GetString(d, "RegisteredAddress"),
                GstAmount = RowAccess.GetDecimalOrNull(d, "GSTAmount") ?? RowAccess.GetDecimalOrNull(d, "GstAmount")
            };
    }
}
