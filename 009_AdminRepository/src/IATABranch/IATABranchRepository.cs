/*
 * Reads and writes branch records by calling one stored procedure per operation through Dapper,
 * each call on a fresh connection from the injected factory. The read path composes the contact,
 * bank and certificate readers onto a branch header. Write operations send empty strings in place
 * of null text fields and turn scalar results into ids or counts, using 0 when nothing came back.
 * Creating an agency account is the only two-step write: a history row is inserted only after the
 * account insert returns a positive id. The class keeps no state between calls apart from the
 * factory.
 */
using Admin.DataTypes;
using Admin.DataTypes.DataKinds;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.IATABranch;

public class IATABranchRepository : IIATABranchRepository
{
    /// <summary>
    /// The only state held; every method asks it for a new connection and disposes it when the
    /// method ends, so calls share nothing.
    /// </summary>
    private readonly IDbConnectionFactory _connectionFactory;

    /// <summary>
    /// The factory arrives by constructor injection, so its lifetime is set by whoever registers
    /// this repository.
    /// </summary>
    public IATABranchRepository(IDbConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    // ----------------------------------------------------------------
    // GetIATAbranchesWithID
    // Loads the branch header, then its contacts, bank details and,
    // for branch unit type 2, its certificates.
    // ----------------------------------------------------------------
    public async Task<IATABranchDTO?> GetIATAbranchesWithID(int iataBranchId)
    {
        // Dapper opens the connection if it is closed. This connection stays alive while the child
        // readers below open their own, so up to two connections are in use at once.
        using var conn = _connectionFactory.Create();

        // SP: SelectIATABranchWithId
        var branches = await conn.QueryAsync<IATABranchDTO>(
            "SelectIATABranchWithId",
            new { IATABranchId = iataBranchId },
            commandType: CommandType.StoredProcedure);

        // Only the first row is used as the header; any further rows the procedure returns are
        // ignored.
        var header = branches.FirstOrDefault();
        // An unknown id returns null before any child query runs, so callers must handle null
        // rather than an empty DTO.
        if (header is null) return null;

        // SP: SelectBranchContactDetailsByBranchId
        header.Contacts = await GetContacts(header.IATABranchId);

        // SP: SelectBranchBankDetailsByBranchId
        header.BankInformations = await GetBankInformations(header.IATABranchId);

        // EnableBank = true when at least one bank row has IsActive = true
        header.EnableBank = header.BankInformations?.Any(b => b.IsActive) == true;

        // Certificates only for branch unit type 2
        // SP: GetBranchCertificateDetails
        if (header.BranchUnitType == (int)BranchunitType.Corporate)
        {
            // Certificates are fetched only when BranchUnitType equals 2; for any other value
            // CertificationDocuments keeps whatever the DTO mapping left in it.
            header.CertificationDocuments = await GetCertificates(header.IATABranchId);
        }

        // EnableBank was derived from the loaded bank rows: rows with IsActive false and true give
        // true, while an empty list gives false because Any returns false.
        return header;
    }

    // ----------------------------------------------------------------
    // GetByCompanyId
    // ----------------------------------------------------------------
    public async Task<List<IATABranchDTO>> GetByCompanyId(int companyId)
    {
        // Uses a separate connection from the single-branch read; no child lists are loaded here,
        // so Contacts, BankInformations and CertificationDocuments stay as the mapper left them.
        using var conn = _connectionFactory.Create();

        // SP: SelectIATABranchesForCompany
        var result = await conn.QueryAsync<IATABranchDTO>(
            "SelectIATABranchesForCompany",
            new { CompanyID = companyId },
            commandType: CommandType.StoredProcedure);

        // Materialised into a list so the result does not depend on the disposed connection; an
        // empty result gives an empty list, never null.
        return result.ToList();
    }

    // ----------------------------------------------------------------
    // Save (Add / Edit branch)
    // SP: UpdateIATABranches
    // ----------------------------------------------------------------
    public async Task<int> Save(IATABranchDTO dto, int flag)
    {
        // The same procedure serves add and edit, with flag passed through unchanged to choose the
        // mode; the DTO's NotficationEmail is sent as OptionalEmail and the timestamp is the
        // server's local DateTime.Now.
        using var conn = _connectionFactory.Create();

        // SP: UpdateIATABranches
        var result = await conn.ExecuteScalarAsync<object>(
            "UpdateIATABranches",
            new
            {
                IATABranchId = dto.IATABranchId,
                BranchName = dto.BranchName,
                Flag = flag,
                CompanyId = dto.CompanyId,
                IsActive = dto.IsActive,
                CityCode = dto.CityCode ?? string.Empty,
                PhonefieldText = dto.PhonefieldText ?? string.Empty,
                CurrencyCode = dto.CurrencyCode ?? string.Empty,
                DecimalPoints = dto.DecimalPoints,
                Email = dto.Email ?? string.Empty,
                OptionalEmail = dto.NotficationEmail ?? string.Empty,
                AddressLines1 = dto.AddressLine1 ?? string.Empty,
                AddressLines2 = dto.AddressLine2 ?? string.Empty,
                AddressLines3 = dto.AddressLine3 ?? string.Empty,
                paramGetDate = DateTime.Now,
                CountryCodes = dto.CountryCodes ?? string.Empty,
                CountryCode = dto.CountryCode ?? string.Empty,
                Partner_id = dto.Partner_id,
                CustomerTypes = dto.CustomerTypes ?? string.Empty,
                BranchUnitId = dto.BranchUnitId,
            },
            commandType: CommandType.StoredProcedure);

        // The first column of the first row is returned as an int; no row gives 0, so callers can
        // treat 0 as no result.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    // ----------------------------------------------------------------
    // ToggleActive
    // SP: BranchDisableActivateById
    // ----------------------------------------------------------------
    public async Task<int> ToggleActive(int iataBranchId)
    {
        // The procedure decides the new state itself; only the branch id is sent, so calling twice
        // flips the state twice.
        using var conn = _connectionFactory.Create();

        // SP: BranchDisableActivateById
        var result = await conn.ExecuteScalarAsync<object>(
            "BranchDisableActivateById",
            new { BranchId = iataBranchId },
            commandType: CommandType.StoredProcedure);

        // A missing scalar maps to 0, matching Save's convention.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    // ----------------------------------------------------------------
    // UpsertContact
    // SP: UpdateBranchContactDetails
    // ----------------------------------------------------------------
    public async Task<int> UpsertContact(int branchId, BranchContactDTO contact)
    {
        // Whether this inserts or updates is decided by the procedure from BranchContactId and the
        // contact's BranchFlag; the branch id comes from the argument, not from the contact.
        using var conn = _connectionFactory.Create();

        // SP: UpdateBranchContactDetails
        var result = await conn.ExecuteAsync(
            "UpdateBranchContactDetails",
            new
            {
                BranchContactId = contact.BranchContactId,
                BranchContactName = contact.BranchContactName ?? string.Empty,
                Flag = contact.BranchFlag,
                BranchContactMobile = contact.BranchContactMobile ?? string.Empty,
                BranchContactPhone = contact.BranchContactPhone ?? string.Empty,
                BranchId = branchId,
                BranchContactEmail = contact.BranchContactEmail ?? string.Empty,
            },
            commandType: CommandType.StoredProcedure);

        // Unlike Save, this returns the affected-row count reported by ExecuteAsync, not an id
        // produced by the procedure.
        return result;
    }

    // ----------------------------------------------------------------
    // UpsertBank
    // SP: UpdateBranchBankDetails
    // ----------------------------------------------------------------
    public async Task<int> UpsertBank(int branchId, BranchBankInfoDTO bank)
    {
        // Bank insert or update is decided by the procedure from BankInfoId; IFC_Swift_Code is
        // sent as IFC_Swift and missing text becomes an empty string.
        using var conn = _connectionFactory.Create();

        // SP: UpdateBranchBankDetails
        var result = await conn.ExecuteAsync(
            "UpdateBranchBankDetails",
            new
            {
                BankInfoId = bank.BankInfoId,
                BranchId = branchId,
                AccountNumber = bank.AccountNumber ?? string.Empty,
                BankName = bank.BankName ?? string.Empty,
                IsActive = bank.IsActive,
                IFC_Swift = bank.IFC_Swift_Code ?? string.Empty,
            },
            commandType: CommandType.StoredProcedure);

        // Again the affected-row count, so a caller cannot read a new BankInfoId from it.
        return result;
    }

    // ----------------------------------------------------------------
    // UpsertCertificate
    // SP: InsertBranchCertificates
    // ----------------------------------------------------------------
    public async Task<int> UpsertCertificate(int branchId, BranchCertificateDTO certificate)
    {
        // Uses ExecuteScalar, so the procedure's first returned value is passed back as the
        // result, with CertificateFlag passed through as Flag.
        using var conn = _connectionFactory.Create();

        // SP: InsertBranchCertificates
        var result = await conn.ExecuteScalarAsync<object>(
            "InsertBranchCertificates",
            new
            {
                CertificateDocumentName = certificate.CertificateDocumentName ?? string.Empty,
                CertificateDocumentURL = certificate.CertificateDocumentURL ?? string.Empty,
                ExpiryDate = certificate.ExpiryDate,
                IATABranchId = branchId,
                BranchCertificateId = certificate.BranchCertificateId,
                Flag = certificate.CertificateFlag,
            },
            commandType: CommandType.StoredProcedure);

        // Converted to int with 0 for no value.
        return result == null ? 0 : Convert.ToInt32(result);
    }

    // ----------------------------------------------------------------
    // UpsertAgencyAccounts
    // SPs: InsertAgencyAccounts, InsertAccountWalletHistory
    // ----------------------------------------------------------------
    public async Task<long> UpsertAgencyAccounts(int branchId, IATABranchDTO branch, string userName, string ipAddress)
    {
        // With no Credit block nothing is written and 0 is returned, the same value as a failed
        // insert.
        var credit = branch.Credit;
        if (credit is null) return 0;

        // chbLimit drives both activity flags; any value other than 1 or 2 sends both as false.
        bool isCredit = credit.chbLimit == 1;   // 1 = Credit flag
        bool isDebit = credit.chbLimit == 2;   // 2 = Debit / Deposit flag

        // One connection serves both the account insert and the history insert, so they run one
        // after the other on it.
        using var conn = _connectionFactory.Create();

        // SP: InsertAgencyAccounts
        // Returns: AgencyAccountId
        var result = await conn.ExecuteScalarAsync<object>(
            "InsertAgencyAccounts",
            new
            {
                MaxCreditLimit = credit.MaxCreditLimit,
                AvailableCreditBalance = credit.CreditBalance,
                Deposit = credit.Deposit,
                AvailableDepositBalance = credit.DepositBalance,
                CreditStartDate = credit.CreditStartDate,
                CreditEndDate = credit.CreditEndDate,
                NotificationLimit = credit.NotificationLimit,
                IsActiveCreditLimit = isCredit,
                IsActiveDebit = isDebit,
                WalletAccountType = credit.WalletAccountType,
                AccountId = (long)branchId,
                Currency = branch.CurrencyCode ?? string.Empty,
                ReserveAmountType = credit.ReserveAmountType,
                ReserveAmount = credit.ReserveAmount,
                ReservePercentageValue = credit.ReservePercentageValue,
                CreditPeriodDays = credit.CreditPeriodDays,
                BranchUnitAllocatedAmnt = credit.BranchUnitAllocatedAmnt,
            },
            commandType: CommandType.StoredProcedure);

        // The new account id comes back as a scalar and is widened to long; no value gives 0.
        long accountId = result == null ? 0 : Convert.ToInt64(result);

        // History is written only for a positive id, so a 0 result skips the audit row and is
        // returned as is.
        if (accountId > 0)
        {
            // Audit trail
            string remarks = isCredit
                ? $"Created Credit transaction with MaxCreditLimit {credit.MaxCreditLimit} (NotificationLimit {credit.NotificationLimit}) between {credit.CreditStartDate} and {credit.CreditEndDate}"
                : $"Created Deposit transaction with AvailableDepositBalance {credit.DepositBalance} (NotificationLimit {credit.NotificationLimit})";

            // SP: InsertAccountWalletHistory
            await conn.ExecuteAsync(
                "InsertAccountWalletHistory",
                new
                {
                    AccountWalletType = credit.WalletAccountType,
                    ModifiedDate = DateTime.Now,
                    AgencyAccountsID = accountId,
                    Remarks = remarks,
                    MaxCreditLimit = credit.MaxCreditLimit,
                    AvailableCreditBalance = credit.CreditBalance,
                    Deposit = credit.Deposit,
                    AvailableDepositBalance = credit.DepositBalance,
                    CreditStartDate = credit.CreditStartDate,
                    CreditEndDate = credit.CreditEndDate,
                    NotificationLimit = credit.NotificationLimit,
                    IsActiveCreditLimit = isCredit,
                    IsActiveDebit = isDebit,
                    UserName = userName ?? string.Empty,
                    IpAddress = ipAddress ?? string.Empty,
                    Currency = branch.CurrencyCode ?? string.Empty,
                },
                commandType: CommandType.StoredProcedure);
        }

        // The returned id is the one from the account insert; the history call's result is not
        // checked.
        return accountId;
    }

    // ================================================================
    // Child-collection helpers
    // ================================================================

    /// <summary>
    /// SP: SelectBranchContactDetailsByBranchId
    /// </summary>
    public async Task<List<BranchContactDTO>> GetContacts(int branchId)
    {
        // Each helper opens its own connection, so it can also be called on its own without
        // GetIATAbranchesWithID.
        using var conn = _connectionFactory.Create();

        // SP: SelectBranchContactDetailsByBranchId
        var result = await conn.QueryAsync<BranchContactDTO>(
            "SelectBranchContactDetailsByBranchId",
            new { BranchId = branchId },
            commandType: CommandType.StoredProcedure);

        // An unknown branch gives an empty list, never null.
        return result.ToList();
    }

    /// <summary>
    /// SP: SelectBranchBankDetailsByBranchId
    /// </summary>
    public async Task<List<BranchBankInfoDTO>> GetBankInformations(int branchId)
    {
        using var conn = _connectionFactory.Create();
        // SP: SelectBranchBankDetailsByBranchId
        var result = await conn.QueryAsync<BranchBankInfoDTO>(
            "SelectBranchBankDetailsByBranchId",
            new { BranchId = branchId },
            commandType: CommandType.StoredProcedure);
        // Empty when the branch has no bank rows, which makes EnableBank false in the
        // single-branch read.
        return result.ToList();
    }

    /// <summary>
    /// SP: GetBranchCertificateDetails
    /// </summary>
    public async Task<List<BranchCertificateDTO>> GetCertificates(int branchId)
    {
        // Rows are read untyped because the column names may vary; each Dapper row is used as a
        // name-to-value dictionary.
        using var conn = _connectionFactory.Create();

        // SP: GetBranchCertificateDetails
        var rows = await conn.QueryAsync(
            "GetBranchCertificateDetails",
            new { BranchId = branchId },
            commandType: CommandType.StoredProcedure);

        // Mapping prefers BranchCertificateName over CertificateDocumentName and CertificateURL
        // over CertificateDocumentURL; a column that is absent or NULL falls back to the next
        // name, then to null.
        var result = new List<BranchCertificateDTO>();
        foreach (var r in rows)
        {
            var d = (IDictionary<string, object>)r;
            result.Add(new BranchCertificateDTO
            {
                BranchCertificateId = TryLong(d, "BranchCertificateId"),
                CertificateDocumentName = TryString(d, "BranchCertificateName")
                                          ?? TryString(d, "CertificateDocumentName"),
                CertificateDocumentURL = TryString(d, "CertificateURL")
                                          ?? TryString(d, "CertificateDocumentURL"),
                ExpiryDate = TryDate(d, "ExpiryDate"),
                IsActive = TryBool(d, "IsActive"),
                CertificateFlag = 1
            });
        }
        // Every mapped certificate carries CertificateFlag 1; absent ids read as 0 and absent
        // IsActive as false.
        return result;
    }

    // ----------------------------------------------------------------
    // Private Helpers
    // ----------------------------------------------------------------

    private static long TryLong(IDictionary<string, object> d, string key)
        => d.TryGetValue(key, out var v) && v != null && v != DBNull.Value ? Convert.ToInt64(v) : 0;

    /// <summary>
    /// Missing key, null and DBNull all give null, which lets the ?? fallbacks in GetCertificates
    /// move on to the next column name.
    /// </summary>
    private static string? TryString(IDictionary<string, object> d, string key)
        => d.TryGetValue(key, out var v) && v != null && v != DBNull.Value ? Convert.ToString(v) : null;

    /// <summary>
    /// Returns false for a missing or NULL column; otherwise Convert.ToBoolean decides, so a
    /// numeric 0 is false and any other number is true.
    /// </summary>
    private static bool TryBool(IDictionary<string, object> d, string key)
        => d.TryGetValue(key, out var v) && v != null && v != DBNull.Value && Convert.ToBoolean(v);

    /// <summary>
    /// The cast to DateTime? is needed so that both branches of the conditional share a type; a
    /// missing or NULL column yields null rather than DateTime.MinValue.
    /// </summary>
    private static DateTime? TryDate(IDictionary<string, object> d, string key)
        => d.TryGetValue(key, out var v) && v != null && v != DBNull.Value
            ? Convert.ToDateTime(v)
            : (DateTime?)null;
}
