/*
 * Reads and writes back-office agency records in SQL Server through Dapper. It either calls stored
 * procedures and maps their dynamic rows by column name, or runs inline SQL. Listing loads every
 * agency row once, then applies the branch, id, name and customer-type filters and the row cap in
 * memory before mapping. Inserts and updates write the agency row and its dbo.AgencyAccounts
 * limits row in one transaction and rethrow on failure. Reads, the status toggle and logo updates
 * instead log a warning and return an empty, null, false or zero result. Each call opens and
 * disposes its own connection, so the class holds no state between calls.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.Agency
{
    /// <summary>
    /// Every public method creates and disposes its own connection inside the method, so an
    /// instance keeps no per-call state.
    /// </summary>
    public class AgencyRepository : IAgencyRepository
    {
        private readonly IDbConnectionFactory _cf;
        /// <summary>
        /// Used only for warnings in the catch blocks; each message carries the agency or company
        /// id where the method has one.
        /// </summary>
        private readonly ILogger<AgencyRepository> _logger;

        public AgencyRepository(IDbConnectionFactory cf, ILogger<AgencyRepository> logger)
        {
            _cf = cf;
            _logger = logger;
        }

        // =====================================================================
        // LIST
        //
        // Backed by dbo.SelectAllAgencyDetails, filtered and paged in memory.
        // =====================================================================
        public async Task<List<AgencyListItemDTO>> List(int iataBranchId, int agencyId, string? agencyNameLike, int maxRows = 100)
        {
            // A failed load yields an empty list rather than an exception, so List then returns no
            // items. The filters below are chained lazily and run only once, at the final ToList.
            IEnumerable<IDictionary<string, object?>> rows = await LoadAllRowsAsDict();
            // A value of zero or less skips that filter, so List(0, 0, null) returns every visible
            // agency up to maxRows.
            if (iataBranchId > 0) rows = rows.Where(r => RowAccess.GetInt(r, "IATABranchId") == iataBranchId);
            if (agencyId > 0)     rows = rows.Where(r => RowAccess.GetInt(r, "AgencyId") == agencyId);
            if (!string.IsNullOrWhiteSpace(agencyNameLike))
            {
                // Matching is a case-insensitive substring test against either name column; for
                // example " Sky " becomes "sky" and matches "SkyLine Travels". A null name column
                // is treated as empty, so Contains never runs on null.
                var needle = agencyNameLike!.Trim().ToLowerInvariant();
                rows = rows.Where(r =>
                    (RowAccess.GetString(r, "AgencyName")    ?? string.Empty).ToLowerInvariant().Contains(needle) ||
                    (RowAccess.GetString(r, "AgencyNameNew") ?? string.Empty).ToLowerInvariant().Contains(needle));
            }
            // Visibility rules: CustomerType > 0, B2C and GuestUser hidden
            rows = rows.Where(r =>
            {
                // Rows with CustomerType 0 or less, 2 or 6 are dropped. MapCustomerType names
                // these SuperAdmin (0), B2C (2) and GuestUser (6), so the list shows only types 1,
                // 3, 4, 5, 7, 8 and any unmapped positive value.
                int ct = RowAccess.GetInt(r, "CustomerType");
                if (ct <= 0) return false;
                if (ct == 2 || ct == 6) return false; // B2C / GuestUser hidden
                return true;
            });
            // Newest agencies come first by AgencyId descending, then the cap applies: with
            // maxRows 100 and 250 matching rows, ids are sorted high to low and only the top 100
            // are mapped. Mapping after Take avoids building DTOs for rows that are dropped.
            return rows.OrderByDescending(r => RowAccess.GetInt(r, "AgencyId"))
                       .Take(maxRows)
                       .Select(MapListItem)
                       .ToList();
        }

        // =====================================================================
        // GETBYID
        //
        // Backed by dbo.SelectAgencyFullDetailsByAgencyId.
        // =====================================================================
        public async Task<AgencyDTO?> GetById(int agencyId)
        {
            try
            {
                // Each call gets its own connection, disposed when the try block ends, even when
                // the query throws.
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@AgencyId", agencyId, DbType.Int32);

                // The non-generic call returns a dynamic row, or null when the procedure yields no
                // rows; only the first row is mapped and any extra rows are ignored.
                var row = await conn.QueryFirstOrDefaultAsync(
                    "SelectAgencyFullDetailsByAgencyId", p,
                    commandType: CommandType.StoredProcedure);
                // Dapper's dynamic row implements IDictionary<string, object>, and nullable
                // annotations do not exist at runtime, so this cast lets MapFull read columns by
                // name.
                return row == null ? null : MapFull((IDictionary<string, object>)row);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectAgencyFullDetailsByAgencyId failed for AgencyId={Id}", agencyId);
                // Null here means either that no such agency exists or that the call failed;
                // callers cannot tell these apart, only the log can.
                return null;
            }
        }

        // =====================================================================
        // TOGGLEACTIVE
        //
        // In-place flip of IsActive on dbo.AgencyDetails. Returns the new
        // IsActive value.
        // =====================================================================
        public async Task<bool> ToggleActive(int agencyId)
        {
            try
            {
                using var conn = _cf.Create();
                // Both statements run in one batch with the same parameter. The UPDATE flips the
                // flag, and a NULL IsActive also becomes 1 because the CASE falls through to ELSE.
                // The SELECT then reads back the stored value.
                string sql = @"
UPDATE dbo.AgencyDetails
   SET IsActive = CASE WHEN IsActive = 1 THEN 0 ELSE 1 END,
       ModificationDate = GETDATE()
 WHERE AgencyId = @AgencyId;
SELECT TOP 1 CAST(IsActive AS bit) FROM dbo.AgencyDetails WHERE AgencyId = @AgencyId;";
                // If no row has this AgencyId, the SELECT returns nothing and the scalar comes
                // back as the default false. False can therefore mean now inactive, not found, or
                // (below) failed.
                return await conn.ExecuteScalarAsync<bool>(sql, new { AgencyId = agencyId });
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "ToggleActive failed for AgencyId={Id}", agencyId);
                return false;
            }
        }

        // =====================================================================
        // UPDATEBASIC
        //
        // Updates the agency columns (name, addresses, contact, currency,
        // account number, notification lists, HAP and gateway selections) and
        // upserts the account limits. Returns the number of agency rows affected.
        // =====================================================================
        public async Task<int> UpdateBasic(AgencyDTO dto)
        {
            using var conn = _cf.Create();
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection. Both statements below pass tx, so they commit or roll back together.
            await conn.OpenAsync();
            using var tx = conn.BeginTransaction();
            try
            {
                // IATABranchId and CustomerType are not in this SET list, so an agency keeps the
                // branch and customer type it was inserted with. AgencyNameNew and AccessURL are
                // not written here either.
                const string sql = @"
UPDATE dbo.AgencyDetails
   SET AgencyName             = @AgencyName,
       [Address]               = @AddressLine1,
       AddressLine2           = @AddressLine2,
       AddressLine3           = @AddressLine3,
       City                    = @City,
       State                   = @State,
       ZIPCode                 = @ZipCode,
       Country                 = @CountryCode,
       DefaultCurrency         = @CurrencyCode,
       Email                   = @Email,
       PhoneNo                 = @Phone,
       Mobile                  = @Mobile,
       Accountnumber           = @AccountNumber,
       ContactPerson           = @BranchContactName,
       ContactPhone            = @BranchContactPhone,
       ContactMobile           = @BranchContactMobile,
       ContactEmail            = @BranchContactEmail,
       IsActive                = @IsActive,
       GeneralNotificationTo   = @GeneralNotificationTo,
       GeneralNotificationBcc  = @GeneralNotificationBcc,
       BookingNotification     = @BookingNotification,
       GatewayNotification     = @GatewayNotification,
       PaymentNotification     = @PaymentNotification,
       TicketNotification      = @TicketNotification,
       IsShowAgencyContact     = @IsShowAgencyContact,
       VoucherNumber           = @VoucherNumber,
       VoucherEmail            = @VoucherEmail,
       HapId                   = @SelectedFlightHapIds,
       lstAllHotelHap          = @SelectedHotelHapIds,
       PaymentGatewayId        = @SelectedPaymentGatewayIds,
       ModificationDate        = GETDATE()
 WHERE AgencyId = @AgencyId;
";
                // rows is the number of agency rows updated, which is 0 if the AgencyId does not
                // exist; the limits statement that follows runs either way.
                int rows = await conn.ExecuteAsync(sql, new
                {
                    dto.AgencyId,
                    dto.AgencyName,
                    dto.AddressLine1, dto.AddressLine2, dto.AddressLine3,
                    dto.City, dto.State, dto.ZipCode, dto.CountryCode, dto.CurrencyCode,
                    dto.Email, dto.Phone, dto.Mobile, dto.AccountNumber,
                    dto.BranchContactName, dto.BranchContactPhone, dto.BranchContactMobile, dto.BranchContactEmail,
                    dto.IsActive,
                    dto.GeneralNotificationTo, dto.GeneralNotificationBcc,
                    dto.BookingNotification, dto.GatewayNotification,
                    dto.PaymentNotification, dto.TicketNotification,
                    dto.IsShowAgencyContact, dto.VoucherNumber, dto.VoucherEmail,
                    dto.SelectedFlightHapIds, dto.SelectedHotelHapIds, dto.SelectedPaymentGatewayIds
                }, tx);

                // Account limits — update if present, otherwise insert.
                await conn.ExecuteAsync(@"
IF EXISTS (SELECT 1 FROM dbo.AgencyAccounts WHERE AgencyId = @AgencyId)
BEGIN
    UPDATE dbo.AgencyAccounts
       SET MaxCreditLimit        = @MaxCreditLimit,
           AvailableCreditBalance= @AvailableCreditBalance,
           Deposit               = @Deposit,
           AvailableDepositBalance= @AvailableDepositBalance,
           CreditStartDate       = @CreditStartDate,
           CreditEndDate         = @CreditEndDate,
           IsActiveCreditLimit   = @IsActiveCreditLimit,
           IsActiveDebitLimit    = @IsActiveDebitLimit,
           NotificationLimit     = @NotificationLimit
     WHERE AgencyId = @AgencyId;
END
ELSE
BEGIN
    INSERT INTO dbo.AgencyAccounts
        (AgencyId, MaxCreditLimit, AvailableCreditBalance, Deposit, AvailableDepositBalance,
         CreditStartDate, CreditEndDate, IsActiveCreditLimit, IsActiveDebitLimit, NotificationLimit)
    VALUES
        (@AgencyId, @MaxCreditLimit, @AvailableCreditBalance, @Deposit, @AvailableDepositBalance,
         @CreditStartDate, @CreditEndDate, @IsActiveCreditLimit, @IsActiveDebitLimit, @NotificationLimit);
END
", new
                {
                    dto.AgencyId,
                    dto.MaxCreditLimit, dto.AvailableCreditBalance, dto.Deposit, dto.AvailableDepositBalance,
                    dto.CreditStartDate, dto.CreditEndDate,
                    IsActiveCreditLimit = dto.IsActiveCreditLimit,
                    IsActiveDebitLimit  = !dto.IsActiveCreditLimit,
                    dto.NotificationLimit
                }, tx);

                // Commit happens only after both the agency update and the limits upsert succeed.
                // The upsert writes IsActiveDebitLimit as the negation of IsActiveCreditLimit, so
                // exactly one of the two is on: a credit-limit agency gets 1 and 0, and any other
                // agency gets 0 and 1.
                tx.Commit();
                // Only the agency row count is returned; the count from the limits upsert is not
                // reported.
                return rows;
            }
            catch (Exception ex)
            {
                // A failure in either statement undoes both. The bare throw then rethrows the
                // original exception with its stack trace, unlike the read methods, which swallow
                // errors.
                tx.Rollback();
                _logger.LogWarning(ex, "UpdateBasic failed for AgencyId={Id}", dto.AgencyId);
                throw;
            }
        }

        // =====================================================================
        // INSERT
        //
        // Inserts a new agency together with its account limits row.
        // Returns the new AgencyId, or 0 if no identity was produced.
        // =====================================================================
        public async Task<int> Insert(AgencyDTO dto)
        {
            using var conn = _cf.Create();
            // Opened before BeginTransaction, as in UpdateBasic; the identity select and the
            // limits insert share tx.
            await conn.OpenAsync();
            using var tx = conn.BeginTransaction();
            try
            {
                // SCOPE_IDENTITY returns the identity produced by this INSERT in this batch, so
                // identities from other sessions or triggers are not picked up. The cast gives an
                // int for ExecuteScalarAsync<int>.
                const string sql = @"
INSERT INTO dbo.AgencyDetails
    (AgencyName, IATABranchId, CustomerType, IsActive,
     [Address], AddressLine2, AddressLine3, City, State, ZIPCode, Country,
     DefaultCurrency, Email, PhoneNo, Mobile, Accountnumber,
     ContactPerson, ContactPhone, ContactMobile, ContactEmail,
     GeneralNotificationTo, GeneralNotificationBcc,
     BookingNotification, GatewayNotification, PaymentNotification, TicketNotification,
     IsShowAgencyContact, VoucherNumber, VoucherEmail,
     HapId, lstAllHotelHap, PaymentGatewayId,
     ModificationDate)
VALUES
    (@AgencyName, @IATABranchId, @CustomerType, @IsActive,
     @AddressLine1, @AddressLine2, @AddressLine3, @City, @State, @ZipCode, @CountryCode,
     @CurrencyCode, @Email, @Phone, @Mobile, @AccountNumber,
     @BranchContactName, @BranchContactPhone, @BranchContactMobile, @BranchContactEmail,
     @GeneralNotificationTo, @GeneralNotificationBcc,
     @BookingNotification, @GatewayNotification, @PaymentNotification, @TicketNotification,
     @IsShowAgencyContact, @VoucherNumber, @VoucherEmail,
     @SelectedFlightHapIds, @SelectedHotelHapIds, @SelectedPaymentGatewayIds,
     GETDATE());
SELECT CAST(SCOPE_IDENTITY() AS int);
";
                // This is the only place in this class where IATABranchId and CustomerType are
                // written; UpdateBasic leaves both untouched.
                int newId = await conn.ExecuteScalarAsync<int>(sql, new
                {
                    dto.AgencyName, dto.IATABranchId, dto.CustomerType, dto.IsActive,
                    dto.AddressLine1, dto.AddressLine2, dto.AddressLine3,
                    dto.City, dto.State, dto.ZipCode, dto.CountryCode, dto.CurrencyCode,
                    dto.Email, dto.Phone, dto.Mobile, dto.AccountNumber,
                    dto.BranchContactName, dto.BranchContactPhone, dto.BranchContactMobile, dto.BranchContactEmail,
                    dto.GeneralNotificationTo, dto.GeneralNotificationBcc,
                    dto.BookingNotification, dto.GatewayNotification, dto.PaymentNotification, dto.TicketNotification,
                    dto.IsShowAgencyContact, dto.VoucherNumber, dto.VoucherEmail,
                    dto.SelectedFlightHapIds, dto.SelectedHotelHapIds, dto.SelectedPaymentGatewayIds
                }, tx);

                // A NULL identity becomes 0 through the int conversion. The agency insert is then
                // rolled back and no limits row is written, so the caller gets 0 and nothing is
                // saved.
                if (newId <= 0) { tx.Rollback(); return 0; }

                // Always create a starter limits row.
                await conn.ExecuteAsync(@"
INSERT INTO dbo.AgencyAccounts
    (AgencyId, MaxCreditLimit, AvailableCreditBalance, Deposit, AvailableDepositBalance,
     CreditStartDate, CreditEndDate, IsActiveCreditLimit, IsActiveDebitLimit, NotificationLimit)
VALUES
    (@AgencyId, @MaxCreditLimit, @AvailableCreditBalance, @Deposit, @AvailableDepositBalance,
     @CreditStartDate, @CreditEndDate, @IsActiveCreditLimit, @IsActiveDebitLimit, @NotificationLimit);
", new
                {
                    AgencyId = newId,
                    dto.MaxCreditLimit, dto.AvailableCreditBalance, dto.Deposit, dto.AvailableDepositBalance,
                    dto.CreditStartDate, dto.CreditEndDate,
                    IsActiveCreditLimit = dto.IsActiveCreditLimit,
                    IsActiveDebitLimit  = !dto.IsActiveCreditLimit,
                    dto.NotificationLimit
                }, tx);

                // The limits row uses newId, so it can be written only after the identity is read.
                // The same credit/debit negation as in UpdateBasic applies, and both rows commit
                // together.
                tx.Commit();
                return newId;
            }
            catch (Exception ex)
            {
                // Rollback also undoes the agency row when only the limits insert failed; the
                // exception then propagates to the caller.
                tx.Rollback();
                _logger.LogWarning(ex, "Insert agency failed");
                throw;
            }
        }

        // =====================================================================
        // BRANCHES FOR COMPANY (dropdown)
        //
        // Calls dbo.SelectIATABranchesForCompany. Falls back to an empty list on
        // failure.
        // =====================================================================
        public async Task<List<BranchDTO>> BranchesForCompany(int companyId)
        {
            // Ids of zero or less return an empty list without touching the database, the same
            // result a failed query gives.
            if (companyId <= 0) return new List<BranchDTO>();
            try
            {
                using var conn = _cf.Create();
                var p = new DynamicParameters();
                p.Add("@CompanyID", companyId, DbType.Int32);
                // Dapper maps result columns to BranchDTO properties by name, so a column whose
                // name matches no property is not mapped and the property keeps its default.
                var rows = await conn.QueryAsync<BranchDTO>(
                    "SelectIATABranchesForCompany", p,
                    commandType: CommandType.StoredProcedure);
                return rows.ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "BranchesForCompany failed for CompanyId={Id}", companyId);
                return new List<BranchDTO>();
            }
        }

        // =====================================================================
        // UPDATE AGENCY / INVOICE LOGO
        //
        // Persists the public URL of the uploaded logo.
        // =====================================================================
        public async Task<int> UpdateAgencyLogo(int agencyId, string publicUrl)
            => await UpdateLogoColumn("AgencyLogo", agencyId, publicUrl);

        /// <summary>
        /// Both logo setters share UpdateLogoColumn and differ only in the target column. They
        /// return rows affected, so 0 means no such agency or a failed update.
        /// </summary>
        public async Task<int> UpdateInvoiceLogo(int agencyId, string publicUrl)
            => await UpdateLogoColumn("InvoiceLogo", agencyId, publicUrl);

        private async Task<int> UpdateLogoColumn(string column, int agencyId, string publicUrl)
        {
            try
            {
                using var conn = _cf.Create();
                // A column name cannot be sent as a parameter, so column is placed into the SQL
                // text itself. The two callers pass only the literals AgencyLogo and InvoiceLogo,
                // while the URL and id stay parameters.
                string sql = $@"
UPDATE dbo.AgencyDetails
   SET {column} = @Url,
       ModificationDate = GETDATE()
 WHERE AgencyId = @AgencyId;";
                return await conn.ExecuteAsync(sql, new { AgencyId = agencyId, Url = publicUrl });
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Update {Column} failed for AgencyId={Id}", column, agencyId);
                // Failures return 0, the same result as an unmatched AgencyId.
                return 0;
            }
        }

        // =====================================================================
        // GET ALL HAPS (for the HAP picker)
        //
        // SELECT from dbo.Hap — returns the active HAPs across all APIs with a
        // TransactionTypeId so the page can split them into Flight/Hotel tabs.
        // =====================================================================
        public async Task<List<HapOptionDTO>> GetAllHaps()
        {
            try
            {
                using var conn = _cf.Create();
                // The inner join drops HAPs whose API row is missing. The left joins keep HAPs
                // without an owner, leaving IATABranchId and BranchName null, and repeat a HAP
                // once per owner row. Aliases match HapOptionDTO property names for Dapper's
                // mapping, and ordering by TransactionTypeId keeps each transaction type together.
                const string sql = @"
SELECT h.HapID            AS HapId,
       h.APIID            AS ApiId,
       h.CredentialName   AS CredentialName,
       api.APIName        AS ApiName,
       api.TransactionTypeId,
       ho.IATABranchId    AS IATABranchId,
       i.BranchName       AS BranchName,
       CAST(h.IsActive AS bit) AS IsActive
  FROM dbo.Hap h
  JOIN dbo.APIDetails api      ON api.APIId = h.APIID
  LEFT JOIN dbo.HAPOwnerDetails ho ON ho.HapId = h.HapID
  LEFT JOIN dbo.IATABRANCHES i ON i.IATABranchId = ho.IATABranchId
 WHERE h.IsActive = 1
 ORDER BY api.TransactionTypeId, api.APIName, h.CredentialName;";
                var rows = await conn.QueryAsync<HapOptionDTO>(sql);
                return rows.ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetAllHaps failed");
                // Failure returns an empty list, the same result as having no active HAPs.
                return new List<HapOptionDTO>();
            }
        }

        // =====================================================================
        // GET ACTIVE PAYMENT GATEWAYS
        //
        // dbo.SelectPaymentGatewayDetails returns the gateways used on agency
        // edit pages.
        // =====================================================================
        public async Task<List<PaymentGatewayOptionDTO>> GetActivePaymentGateways()
        {
            try
            {
                using var conn = _cf.Create();
                // Rows come back as dynamic dictionaries and are mapped by column name.
                // DisplayName falls back to Name when null, and rows whose PaymentGatewayId reads
                // as 0 or less are dropped.
                return (await conn.QueryAsync("SelectPaymentGatewayDetails", commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object?>>()
                    .Select(d => new PaymentGatewayOptionDTO
                    {
                        PaymentGatewayId = RowAccess.GetInt(d, "PaymentGatewayId"),
                        Name = RowAccess.GetString(d, "Name"),
                        DisplayName = RowAccess.GetString(d, "DisplayName") ?? RowAccess.GetString(d, "Name")
                    })
                    .Where(x => x.PaymentGatewayId > 0)
                    .ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "GetActivePaymentGateways failed");
                return new List<PaymentGatewayOptionDTO>();
            }
        }

        // =====================================================================
        // Private helpers
        // =====================================================================
        private async Task<List<IDictionary<string, object?>>> LoadAllRowsAsDict()
        {
            try
            {
                using var conn = _cf.Create();
                // The procedure returns every agency, and List does all filtering afterwards, so
                // each List call reads the whole result set. The cast is the same one GetById
                // applies to a Dapper row.
                return (await conn.QueryAsync("SelectAllAgencyDetails", commandType: CommandType.StoredProcedure))
                    .Cast<IDictionary<string, object?>>()
                    .ToList();
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SelectAllAgencyDetails failed");
                return new List<IDictionary<string, object?>>();
            }
        }

        /// <summary>
        /// Builds one list row. AgencyNameNew falls back to AgencyName, and the currency is tried
        /// under the spellings Currencycode then CurrencyCode, with the first non-null value
        /// winning. CustomerTypeName comes from MapCustomerType, so an unmapped type gives null.
        /// </summary>
        private static AgencyListItemDTO MapListItem(IDictionary<string, object?> d)
            => new()
            {
                AgencyId          = RowAccess.GetInt(d, "AgencyId"),
                AgencyName        = RowAccess.GetString(d, "AgencyName"),
                AgencyNameNew     = RowAccess.GetString(d, "AgencyNameNew") ?? RowAccess.GetString(d, "AgencyName"),
                CompanyId         = RowAccess.GetInt(d, "CompanyId"),
                CompanyName       = RowAccess.GetString(d, "CompanyName"),
                IATABranchId      = RowAccess.GetInt(d, "IATABranchId"),
                BranchName        = RowAccess.GetString(d, "BranchName"),
                CustomerType      = RowAccess.GetInt(d, "CustomerType"),
                CustomerTypeName  = MapCustomerType(RowAccess.GetInt(d, "CustomerType")),
                CurrencyCode      = RowAccess.GetString(d, "Currencycode") ?? RowAccess.GetString(d, "CurrencyCode"),
                Email             = RowAccess.GetString(d, "Email"),
                IsActive          = RowAccess.GetBool(d, "IsActive"),
            };

        /// <summary>
        /// Maps the full-details procedure row. Several fields try more than one column name in
        /// order and keep the first non-null value: currency comes from Currency, then
        /// CurrencyCode, then DefaultCurrency. Contacts come from the BranchContact columns, then
        /// the ContactPerson, ContactPhone, ContactMobile and ContactEmail columns that UpdateBasic
        /// writes. The three Selected Ids strings come from HapId, lstAllHotelHap and
        /// PaymentGatewayId, the same columns UpdateBasic and Insert write, so an edit round-trips
        /// them unchanged as strings.
        /// </summary>
        private static AgencyDTO MapFull(IDictionary<string, object?> d)
            => new()
            {
                AgencyId              = RowAccess.GetInt(d, "AgencyId"),
                ParentId              = RowAccess.GetInt(d, "ParentId"),
                CompanyId             = RowAccess.GetInt(d, "CompanyId"),
                CompanyName           = RowAccess.GetString(d, "CompanyName"),
                IATABranchId          = RowAccess.GetInt(d, "IATABranchId"),
                BranchName            = RowAccess.GetString(d, "BranchName"),
                BranchUnitId          = RowAccess.GetLong(d, "BranchUnitId"),
                BranchUnit            = RowAccess.GetString(d, "BranchUnit"),
                SalesGroupId          = RowAccess.GetInt(d, "SalesGroupId"),
                SalesGroup            = RowAccess.GetString(d, "SalesGroup"),
                AgencyName            = RowAccess.GetString(d, "AgencyName"),
                AgencyNameNew         = RowAccess.GetString(d, "AgencyNameNew") ?? RowAccess.GetString(d, "AgencyName"),
                CustomerType          = RowAccess.GetInt(d, "CustomerType"),
                CustomerTypeName      = MapCustomerType(RowAccess.GetInt(d, "CustomerType")),
                AccessURL             = RowAccess.GetString(d, "AccessURL"),
                AddressLine1          = RowAccess.GetString(d, "AddressLine1"),
                AddressLine2          = RowAccess.GetString(d, "AddressLine2"),
                AddressLine3          = RowAccess.GetString(d, "AddressLine3"),
                ZipCode               = RowAccess.GetString(d, "ZipCode"),
                State                 = RowAccess.GetString(d, "State"),
                City                  = RowAccess.GetString(d, "City"),
                CountryCode           = RowAccess.GetString(d, "CountryCode"),
                CountryName           = RowAccess.GetString(d, "CountryName"),
                CurrencyCode          = RowAccess.GetString(d, "Currency") ?? RowAccess.GetString(d, "CurrencyCode") ?? RowAccess.GetString(d, "DefaultCurrency"),
                IATACurrencyCode      = RowAccess.GetString(d, "IATACurrencyCode"),
                Email                 = RowAccess.GetString(d, "Email"),
                Phone                 = RowAccess.GetString(d, "Phone"),
                Mobile                = RowAccess.GetString(d, "Mobile"),
                AccountNumber         = RowAccess.GetString(d, "Accountnumber") ?? RowAccess.GetString(d, "AccountNumber"),
                BranchContactName     = RowAccess.GetString(d, "BranchContactName") ?? RowAccess.GetString(d, "ContactPerson"),
                BranchContactPhone    = RowAccess.GetString(d, "BranchContactPhone") ?? RowAccess.GetString(d, "ContactPhone"),
                BranchContactMobile   = RowAccess.GetString(d, "BranchContactMobile") ?? RowAccess.GetString(d, "ContactMobile"),
                BranchContactEmail    = RowAccess.GetString(d, "BranchContactEmail") ?? RowAccess.GetString(d, "ContactEmail"),
                IsActive              = RowAccess.GetBool(d, "IsActive"),
                IsActiveCreditLimit   = RowAccess.GetBool(d, "IsActiveCreditLimit"),
                MaxCreditLimit        = RowAccess.GetDecimalOrNull(d, "MaxCreditLimit"),
                AvailableCreditBalance= RowAccess.GetDecimalOrNull(d, "AvailableCreditBalance"),
                Deposit               = RowAccess.GetDecimalOrNull(d, "Deposit"),
                AvailableDepositBalance=RowAccess.GetDecimalOrNull(d, "AvailableDepositBalance"),
                CreditStartDate       = RowAccess.GetDateTime(d, "CreditStartDate"),
                CreditEndDate         = RowAccess.GetDateTime(d, "CreditEndDate"),
                NotificationLimit     = RowAccess.GetDoubleOrNull(d, "NotificationLimit"),
                GeneralNotificationTo = RowAccess.GetString(d, "GeneralNotificationTo"),
                GeneralNotificationBcc= RowAccess.GetString(d, "GeneralNotificationBcc"),
                BookingNotification   = RowAccess.GetString(d, "BookingNotification"),
                GatewayNotification   = RowAccess.GetString(d, "GatewayNotification"),
                PaymentNotification   = RowAccess.GetString(d, "PaymentNotification"),
                TicketNotification    = RowAccess.GetString(d, "TicketNotification"),
                IsShowAgencyContact   = RowAccess.GetBool(d, "IsShowAgencyContact"),
                VoucherNumber         = RowAccess.GetString(d, "VoucherNumber"),
                VoucherEmail          = RowAccess.GetString(d, "VoucherEmail"),
                AgencyLogo            = RowAccess.GetString(d, "AgencyLogo"),
                InvoiceLogo           = RowAccess.GetString(d, "InvoiceLogo"),
                SelectedFlightHapIds     = RowAccess.GetString(d, "HapId"),
                SelectedHotelHapIds      = RowAccess.GetString(d, "lstAllHotelHap"),
                SelectedPaymentGatewayIds= RowAccess.GetString(d, "PaymentGatewayId")
            };

        /// <summary>
        /// Values 0 to 8 have names; any other value, including negatives, yields null. List
        /// depends on 2 and 6 being B2C and GuestUser here when it hides those types.
        /// </summary>
        private static string? MapCustomerType(int ct) => ct switch
        {
            0 => "SuperAdmin",
            1 => "TravelAgent",
            2 => "B2C",
            3 => "B2B",
            4 => "Inhouse",
            5 => "TMC",
            6 => "GuestUser",
            7 => "Corporate",
            8 => "B2B2B",
            _ => null
        };
    }
}
