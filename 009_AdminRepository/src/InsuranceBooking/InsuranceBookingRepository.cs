/*
 * Assembles one insurance booking's back-office detail from four stored procedures: header with
 * fare summary, passengers, payment gateway entries and VAT totals. Each procedure runs in its own
 * try block on its own connection, so a failure in one is logged as a warning and only that part
 * of the result stays at its initial value. The static mappers turn Dapper's dynamic rows, read as
 * column-name dictionaries through RowAccess, into DTOs. Several mapped fields try more than one
 * column name and keep the first usable value.
 */
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;
using System.Data;

namespace Admin.Repository.InsuranceBooking
{
    /// <summary>
    /// Holds no per-call state beyond the injected factory and logger, so one instance can serve
    /// repeated GetDetail calls.
    /// </summary>
    public class InsuranceBookingRepository : IInsuranceBookingRepository
    {
        /// <summary>
        /// Source of a fresh connection for every query section; each connection is disposed at the
        /// end of its own try block.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        private readonly ILogger<InsuranceBookingRepository> _logger;

        public InsuranceBookingRepository(IDbConnectionFactory cf, ILogger<InsuranceBookingRepository> logger)
        {
            _cf = cf; _logger = logger;
        }

        /// <summary>
        /// Runs header, passengers, payments and VAT in that fixed order, one awaited query at a
        /// time, and never throws for a failing query because every section catches and logs its
        /// own exception.
        /// </summary>
        public async Task<InsuranceBookingDetailDTO> GetDetail(long transactionId, long transactionTypeDetailId, int customerType = 1)
        {
            // Every part not filled below keeps whatever the DTO gives it on construction, which
            // is what callers see for a missing or failed part.
            var dto = new InsuranceBookingDetailDTO();

            // Header
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionId ", transactionId, DbType.Int64);
                // customerType is sent only to the header procedure; the other three take the
                // transaction id alone.
                p.Add("@CustomerType", customerType, DbType.Int32);
                var hdr = await conn.QueryFirstOrDefaultAsync(
                    "SelectInsuranceBookingsInTransaction", p, commandType: CommandType.StoredProcedure);
                // QueryFirstOrDefaultAsync yields null when the procedure returns no row, and then
                // both Header and FareSummary are left untouched.
                if (hdr != null)
                {
                    // Dapper's untyped rows can be read as column-name dictionaries, which is the
                    // form every mapper and RowAccess call expects.
                    IDictionary<string, object> d = hdr;
                    // MapHeader keeps the caller's transactionTypeDetailId when it is above zero
                    // and reads the row's value otherwise, so passing 0 takes it from the
                    // database. The status name falls back from BookingStatus to TransactionName,
                    // Property defaults to "Insurance", AgencyId and IATABranchId try a second
                    // column spelling when the first reads 0, and TransactionTypeId is set to 9
                    // for every record.
                    dto.Header = MapHeader(d, transactionId, transactionTypeDetailId);
                    // The fare summary is read from the same header row, so Premium and
                    // TotalAmount appear both here and in the header.
                    dto.FareSummary = MapFare(d);
                }
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectInsuranceBookingsInTransaction failed for TransactionId={Id}", transactionId); }

            // Passengers
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionId ", transactionId, DbType.Int64);
                var rows = (await conn.QueryAsync(
                    "SelectInsurancePassengerDetailsByTransactionID", p, commandType: CommandType.StoredProcedure)).ToList();
                // Zero rows give an empty list rather than leaving Passengers at its initial
                // value; only a thrown exception does that.
                dto.Passengers = rows.Select(r => MapPassenger((IDictionary<string, object>)r)).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectInsurancePassengerDetailsByTransactionID failed for TransactionId={Id}", transactionId); }

            // Payments
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionId ", transactionId, DbType.Int64);
                var rows = (await conn.QueryAsync(
                    "SelectInsurancePaymentgatewayDeatail", p, commandType: CommandType.StoredProcedure)).ToList();
                // Every returned row becomes one payment entry in the order the procedure returns
                // them.
                dto.Payments = rows.Select(r => MapPayment((IDictionary<string, object>)r)).ToList();
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectInsurancePaymentgatewayDeatail failed"); }

            // VAT Summary
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@TransactionId ", transactionId, DbType.Int64);
                var rows = (await conn.QueryAsync(
                    "SelectVATDetailsOfTransaction", p, commandType: CommandType.StoredProcedure)).ToList();
                // Only the first row is read; any further rows are ignored, and no rows leaves Vat
                // at its initial value.
                if (rows.Count > 0)
                {
                    IDictionary<string, object> d = rows[0];
                    dto.Vat = new InsuranceVATSummaryDTO
                    {
                        TotalInputVAT = (double)RowAccess.GetDecimal(d, "TotalInputVAT"),
                        TotalOutputVAT = (double)RowAccess.GetDecimal(d, "TotalOutputVAT"),
                        SupplierVATAmount = (double)RowAccess.GetDecimal(d, "SupplierVATAmount"),
                        MarkupVATAmount = (double)RowAccess.GetDecimal(d, "MarkupVATAmount"),
                        PGVatAmount = (double)RowAccess.GetDecimal(d, "PGVatAmount")
                    };
                }
            }
            catch (Exception ex) { _logger.LogWarning(ex, "SelectVATDetailsOfTransaction (insurance) failed"); }

            // The returned object may be only partly filled, since each section succeeds or fails
            // on its own.
            return dto;
        }

        // ---------- helpers ----------

        private static InsuranceBookingHeaderDTO MapHeader(IDictionary<string, object> d, long transactionId, long ttdId) => new()
        {
            TransactionId = transactionId,
            TransactionTypeDetailId = ttdId > 0 ? ttdId : RowAccess.GetLong(d, "TransactionTypeDetailId"),
            UserTransactionId = RowAccess.GetString(d, "UserTransactionId"),
            TransactionStatus = RowAccess.GetInt(d, "TransactionStatus"),
            TransactionStatusName = RowAccess.GetString(d, "BookingStatus") ?? RowAccess.GetString(d, "TransactionName"),
            Property = RowAccess.GetString(d, "TransactionType") ?? "Insurance",
            ApiName = RowAccess.GetString(d, "APIName"),
            ApiId = RowAccess.GetInt(d, "APIId"),
            BookingId = RowAccess.GetLong(d, "BookingId"),
            PolicyId = RowAccess.GetString(d, "PolicyId"),
            PNR = RowAccess.GetString(d, "PNR"),
            ItineraryId = RowAccess.GetString(d, "ItineraryId"),
            PlanName = RowAccess.GetString(d, "PlanName"),
            Description = RowAccess.GetString(d, "Description"),
            InsuranceType = RowAccess.GetString(d, "InsuranceType"),
            SearchType = RowAccess.GetString(d, "SearchType"),
            StartPoint = RowAccess.GetString(d, "StartPoint"),
            EndPoint = RowAccess.GetString(d, "EndPoint"),
            FromDate = RowAccess.GetDateTime(d, "FromDate"),
            ToDate = RowAccess.GetDateTime(d, "ToDate"),
            DateOfIssue = RowAccess.GetDateTime(d, "DateOfIssue"),
            InceptionDate = RowAccess.GetDateTime(d, "InceptionDate"),
            TransactionDate = RowAccess.GetDateTime(d, "TransactionDate"),
            AdultCount = RowAccess.GetInt(d, "AdultCount"),
            ChildCount = RowAccess.GetInt(d, "ChildCount"),
            InfantCount = RowAccess.GetInt(d, "infantCount"),
            Airline = RowAccess.GetString(d, "Airline"),
            Device = RowAccess.GetString(d, "Device"),
            SourceInfo = RowAccess.GetString(d, "SourceInfo"),
            CustomerRemark = RowAccess.GetString(d, "CustomerRemark"),
            CertificateUrl = RowAccess.GetString(d, "CertificateUrl"),
            CreatedBy = RowAccess.GetString(d, "CreatedBy"),
            ModifiedBy = RowAccess.GetString(d, "ModifiedBy"),
            AgencyName = RowAccess.GetString(d, "AgencyName"),
            AgencyId = RowAccess.GetInt(d, "AgencyId") != 0 ? RowAccess.GetInt(d, "AgencyId") : RowAccess.GetInt(d, "agencyid"),
            IATABranchId = RowAccess.GetInt(d, "IATABranchId") != 0 ? RowAccess.GetInt(d, "IATABranchId") : RowAccess.GetInt(d, "iatabranchid"),
            AccountNumber = RowAccess.GetString(d, "Accountnumber") ?? RowAccess.GetString(d, "AccountNumber"),
            BehalfAgencyName = RowAccess.GetString(d, "BehalfAgencyName"),
            Premium = RowAccess.GetDecimal(d, "Premium"),
            TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
            BaseCurrency = RowAccess.GetString(d, "BaseCurrency"),
            Currency = RowAccess.GetString(d, "Currency"),
            BookedCurrency = RowAccess.GetString(d, "BookedCurrency"),
            TransactionTypeId = (int)TransactionType.Insurance
        };

        /// <summary>
        /// Maps one passenger row column by column, with no fallbacks except what RowAccess itself
        /// does for absent or null values.
        /// </summary>
        private static InsurancePassengerDTO MapPassenger(IDictionary<string, object> d) => new()
        {
            PassengerId = RowAccess.GetLong(d, "PassengerId"),
            AgencyId = RowAccess.GetLong(d, "agencyid"),
            Title = RowAccess.GetString(d, "Title"),
            FirstName = RowAccess.GetString(d, "FirstName"),
            LastName = RowAccess.GetString(d, "LastName"),
            PassengerName = RowAccess.GetString(d, "PassName"),
            DateOfBirth = RowAccess.GetDateTime(d, "DateOfBirth"),
            Nationality = RowAccess.GetString(d, "Nationality"),
            PassportNumber = RowAccess.GetString(d, "PassportNumber"),
            PassportExpiryDate = RowAccess.GetDateTime(d, "PassportExpiryDate"),
            PassportPlaceOfIssue = RowAccess.GetString(d, "PassportPlaceOfIssue"),
            PhoneNumber = RowAccess.GetString(d, "PhoneNumber"),
            SecondaryPhoneNumber = RowAccess.GetString(d, "SecondaryPhoneNumber"),
            DestinationContactNo = RowAccess.GetString(d, "DestinationContactNo"),
            Email = RowAccess.GetString(d, "Email")
        };

        /// <summary>
        /// Each field tries alternative column names in turn. PaymentId and Amount switch to their
        /// second column when the first reads 0, so a row with Amount 0 and TotalAmount 150 reports
        /// 150, and a zero Amount with no TotalAmount stays 0. The date takes TransactionDate, then
        /// PaymentDate, then ModifiedDate, and the reference takes GatewayTransactionId, then
        /// PGReferenceNumber, then TransactionReference.
        /// </summary>
        private static InsurancePaymentDTO MapPayment(IDictionary<string, object> d) => new()
        {
            PaymentId = RowAccess.GetLong(d, "Id") != 0 ? RowAccess.GetLong(d, "Id") : RowAccess.GetLong(d, "PaymentGatewayTransactionId"),
            PaymentDate = RowAccess.GetDateTime(d, "TransactionDate") ?? RowAccess.GetDateTime(d, "PaymentDate") ?? RowAccess.GetDateTime(d, "ModifiedDate"),
            PaymentMode = RowAccess.GetString(d, "PaymentType") ?? RowAccess.GetString(d, "PaymentMode"),
            PaymentGatewayName = RowAccess.GetString(d, "PaymentGateWayName") ?? RowAccess.GetString(d, "PaymentGatewayName"),
            TransactionReference = RowAccess.GetString(d, "GatewayTransactionId") ?? RowAccess.GetString(d, "PGReferenceNumber") ?? RowAccess.GetString(d, "TransactionReference"),
            Status = RowAccess.GetString(d, "Status") ?? RowAccess.GetString(d, "PaymentStatus"),
            Amount = RowAccess.GetDecimal(d, "Amount") != 0 ? RowAccess.GetDecimal(d, "Amount") : RowAccess.GetDecimal(d, "TotalAmount"),
            Currency = RowAccess.GetString(d, "Currency"),
            Remarks = RowAccess.GetString(d, "Remarks") ?? RowAccess.GetString(d, "Comments")
        };

        /// <summary>
        /// Mostly one column per field; NetAmount is the exception, read as text from STotal and
        /// parsed by ParseDec. Currency falls back to BaseCurrency when the row has no Currency
        /// value.
        /// </summary>
        private static InsuranceFareSummaryDTO MapFare(IDictionary<string, object> d) => new()
        {
            Premium = RowAccess.GetDecimal(d, "Premium"),
            BaseFare = RowAccess.GetDecimal(d, "BaseFare"),
            Tax = RowAccess.GetDecimal(d, "Tax"),
            ServiceTax = RowAccess.GetDecimal(d, "ServiceTax"),
            CompanyCommission = RowAccess.GetDecimal(d, "CompanyCommission"),
            CompanyDiscount = RowAccess.GetDecimal(d, "CompanyDiscount"),
            AgencyCommission = RowAccess.GetDecimal(d, "AgencyCommission"),
            AgencyDiscount = RowAccess.GetDecimal(d, "AgencyDiscount"),
            InstantServiceCharge = RowAccess.GetDecimal(d, "InstantServiceCharge"),
            InstantDiscount = RowAccess.GetDecimal(d, "InstantDiscount"),
            InstantMarkup = RowAccess.GetDecimal(d, "InstantMarkup"),
            PaymentGatewayCharge = RowAccess.GetDecimal(d, "PaymentGatewayCharge"),
            WhatsappCharge = RowAccess.GetDecimal(d, "WhatsappCharge"),
            AdjustmentAmount = RowAccess.GetDecimal(d, "AdjustmentAmt"),
            GstVatAmount = RowAccess.GetDecimal(d, "GstVatAmount"),
            PromoCodeAmount = RowAccess.GetDecimal(d, "PromoCodeAmount"),
            CouponCode = RowAccess.GetString(d, "CouponCode"),
            RedeemPointAmount = RowAccess.GetDecimal(d, "RedeemPointAmount"),
            H2HCharge = RowAccess.GetDecimal(d, "H2HCharge"),
            NetAmount = ParseDec(RowAccess.GetString(d, "STotal")),
            TotalAmount = RowAccess.GetDecimal(d, "TotalAmount"),
            Currency = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "BaseCurrency"),
            BaseCurrency = RowAccess.GetString(d, "BaseCurrency"),
            SupplierCurrency = RowAccess.GetString(d, "SupplierCurrency"),
            BookedCurrency = RowAccess.GetString(d, "BookedCurrency"),
            BookedConversionRate = RowAccess.GetDecimal(d, "BookedConvertionRate")
        };

        /// <summary>
        /// Turns text into a decimal, giving 0 instead of throwing for anything it cannot read.
        /// </summary>
        private static decimal ParseDec(string? s)
        {
            // Null, empty or whitespace-only input yields 0 before any parsing is attempted.
            if (string.IsNullOrWhiteSpace(s)) return 0;
            // NumberStyles.Any with the invariant culture accepts thousands separators and a dot
            // decimal point, so " 1,234.50 " trims to "1,234.50" and parses to 1234.50. Text such
            // as "abc" fails TryParse and gives 0.
            return decimal.TryParse(s.Trim(), System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0;
        }
    }
}
