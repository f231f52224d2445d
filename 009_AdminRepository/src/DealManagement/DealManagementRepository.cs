/*
 * Reads and writes fare deals through stored procedures with Dapper. Every method creates its own
 * connection from the injected factory, so no connection state is shared between calls. Lists and
 * single lookups come back as untyped Dapper rows, which MapRow turns into DealManagementRow
 * objects while accepting differing column names. Save flattens a SaveDealManagementRequest into
 * one large parameter set and picks the insert or update procedure from DealId. ToggleActive and
 * Delete send only the id.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.DealManagement;

/// <summary>
/// Repository for Deal Management using Dapper.
/// Calls SQL stored procedures directly — no EF Core, no migrations needed.
/// IMPORTANT: Dapper SQL params must match the column names exactly (e.g. @DealId, @DealCode).
/// </summary>
public class DealManagementRepository : IDealManagementRepository
{
    /// <summary>
    /// Connection factory shared by all methods; each call creates and disposes its own connection
    /// through it.
    /// </summary>
    private readonly IDbConnectionFactory _cf;

    public DealManagementRepository(IDbConnectionFactory cf)
        => _cf = cf;

    public async Task<List<DealManagementRow>> GetAll()
    {
        // The connection is disposed when the method returns, after the awaited query has
        // completed.
        using var conn = _cf.Create();
        // Dapper's non-generic QueryAsync yields dynamic rows that also expose their columns as a
        // dictionary keyed by column name, which is what MapRow reads.
        var rows = await conn.QueryAsync(
            "SelectAllDeals",
            commandType: CommandType.StoredProcedure);

        // Each row is cast to its dictionary view before mapping; an empty result gives an empty
        // list, never null.
        return rows.ToList().Select(r => MapRow((IDictionary<string, object>)r)).ToList();
    }

    public async Task<DealManagementRow?> GetById(long dealId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        // Typed as Int64 to match the long id used by every method here.
        p.Add("@DealId", dealId, DbType.Int64);

        // When the procedure returns no row this yields null and the method returns null; if it
        // returns several, only the first is mapped.
        var raw = await conn.QueryFirstOrDefaultAsync(
            "SelectDealByID",
            p,
            commandType: CommandType.StoredProcedure);

        return raw != null ? MapRow((IDictionary<string, object>)raw) : null;
    }

    public async Task<long> Save(SaveDealManagementRequest req, string userName)
    {
        using var conn = _cf.Create();
        // Any id above zero is treated as an existing deal; zero or a negative id inserts. @DealId
        // is still sent on insert, for example as 0.
        var sp = req.DealId > 0 ? "UpdateDeal" : "InsertDeal";

        // IMPORTANT: Dapper param NAMES must match the SQL column names/params exactly.
        var p = new DynamicParameters();
        p.Add("@DealId", req.DealId, DbType.Int64);
        // A null contract type defaults to AgencyContract, while most other null strings below
        // become empty strings.
        p.Add("@ContractType", req.ContractType ?? "AgencyContract", DbType.String);
        p.Add("@AccountCode", req.AccountCode ?? string.Empty, DbType.String);
        p.Add("@AirlineCode", req.AirlineCode ?? string.Empty, DbType.String);
        // Invariant upper-casing gives the same result whatever the server culture, so ab12
        // becomes AB12; FOP and OSI below are handled the same way.
        p.Add("@DealCode", (req.DealCode ?? string.Empty).ToUpperInvariant(), DbType.String);
        p.Add("@FlightNo", req.FlightNo ?? string.Empty, DbType.String);
        p.Add("@BookingFrom", req.BookingFrom, DbType.DateTime);
        p.Add("@BookingTo", req.BookingTo, DbType.DateTime);
        p.Add("@TravelFrom", req.TravelFrom, DbType.DateTime);
        p.Add("@TravelTo", req.TravelTo, DbType.DateTime);
        p.Add("@BookingClass", req.BookingClass ?? string.Empty, DbType.String);
        p.Add("@DealDescription", req.DealDescription ?? string.Empty, DbType.String);
        p.Add("@IsActive", req.IsActive, DbType.Boolean);
        p.Add("@DealName", req.DealName ?? string.Empty, DbType.String);
        p.Add("@Origin", req.Origin ?? string.Empty, DbType.String);
        p.Add("@Destination", req.Destination ?? string.Empty, DbType.String);
        p.Add("@AgencyId", req.AgencyId, DbType.Int32);
        p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
        // The request's boolean flags are passed under the procedure's own parameter names, which
        // differ from the property names here and for the trip-type flags below.
        p.Add("@Adult", req.IsAdult, DbType.Boolean);          // SP uses @Adult not @IsAdult
        p.Add("@Child", req.IsChild, DbType.Boolean);          // SP uses @Child
        p.Add("@Infant", req.IsInfant, DbType.Boolean);        // SP uses @Infant
        p.Add("@ValueIndicator", req.ValueIndicator ?? string.Empty, DbType.String);
        p.Add("@RoundTrip", req.IsRoundTrip, DbType.Boolean);  // SP uses @RoundTrip
        p.Add("@OneWay", req.IsOneWay, DbType.Boolean);        // SP uses @OneWay
        p.Add("@ValueCode", req.ValueCode ?? string.Empty, DbType.String);
        p.Add("@IsEconomy", req.IsEconomy, DbType.Boolean);
        p.Add("@IsPremiumEconomy", req.IsPremiumEconomy, DbType.Boolean);
        p.Add("@IsFirstClass", req.IsFirstClass, DbType.Boolean);
        p.Add("@IsBusinessClass", req.IsBusinessClass, DbType.Boolean);
        p.Add("@FOP", (req.FOP ?? string.Empty).ToUpperInvariant(), DbType.String);
        p.Add("@OSI", (req.OSI ?? string.Empty).ToUpperInvariant(), DbType.String);
        p.Add("@Discount", req.Discount ?? string.Empty, DbType.String);          // string type in SP
        // The child and infant discount and markup parameters all receive the single Discount or
        // Markup value from the request.
        p.Add("@DiscountChild", req.Discount ?? string.Empty, DbType.String);
        p.Add("@DiscountInfant", req.Discount ?? string.Empty, DbType.String);
        p.Add("@Markup", req.Markup ?? string.Empty, DbType.String);              // string type in SP
        p.Add("@MarkupChild", req.Markup ?? string.Empty, DbType.String);
        p.Add("@MarkupInfant", req.Markup ?? string.Empty, DbType.String);
        // The exclusion flags, inclusion flags, deal amount and disabled-by fields below are fixed
        // values and are never read from the request, so every save sends the same values for
        // them.
        p.Add("@ExcludeOtherMarkups", false, DbType.Boolean);
        p.Add("@ExcludeOtherMarkupsChild", false, DbType.Boolean);
        p.Add("@ExcludeOtherMarkupsInfant", false, DbType.Boolean);
        p.Add("@ExcludeOtherDiscounts", false, DbType.Boolean);
        p.Add("@ExcludeOtherDiscountsChild", false, DbType.Boolean);
        p.Add("@ExcludeOtherDiscountsInfant", false, DbType.Boolean);
        // A missing airline discount is sent as the text 0 rather than as an empty string.
        p.Add("@AirlineDiscount", req.AirlineDiscount ?? "0", DbType.String);     // string type in SP
        p.Add("@IsMetaSearch", req.IsMetaSearch, DbType.Boolean);
        p.Add("@HapId", req.HapId, DbType.Int32);
        // MetaType is only passed through for meta-search deals; with IsMetaSearch false and
        // MetaType 3, the procedure receives 0.
        p.Add("@MetaType", req.IsMetaSearch ? req.MetaType : 0, DbType.Int32);    // int, not bool
        p.Add("@APIID", req.APIID, DbType.Int32);
        p.Add("@SourceIncluded", true, DbType.Boolean);
        p.Add("@DestinationIncluded", true, DbType.Boolean);
        p.Add("@DealAmount", 0m, DbType.Decimal);
        // A null user name is sent as an empty string.
        p.Add("@UserName", userName ?? string.Empty, DbType.String);
        p.Add("@CabinType", req.CabinType ?? string.Empty, DbType.String);
        // Server local time at the moment of saving, sent on updates as well as inserts.
        p.Add("@CreatedDate", DateTime.Now, DbType.DateTime);
        p.Add("@DisabledByUser", string.Empty, DbType.String);
        p.Add("@DisabledDate", null, DbType.DateTime);
        // The inverse of IsActive: an active deal sends false and an inactive one sends true.
        p.Add("@disable", !req.IsActive, DbType.Boolean);
        // Comma-separated passenger codes built from the three flags, sent alongside the separate
        // Adult, Child and Infant flags above.
        p.Add("@PassengerTypeValue", BuildPassengerTypeValue(req), DbType.String);
        p.Add("@SaleChanel", req.SaleChanel ?? string.Empty, DbType.String);
        p.Add("@ITcombinable", req.IsItCombinable, DbType.Boolean);
        p.Add("@FareType", req.FareType ?? string.Empty, DbType.String);

        // ExecuteAsync returns the affected-row count reported by the procedure.
        var result = await conn.ExecuteAsync(sp, p, commandType: CommandType.StoredProcedure);
        // Updates echo back the request's id; inserts return 1 when rows were reported affected
        // and 0 otherwise, rather than a database key.
        return req.DealId > 0 ? req.DealId : (result > 0 ? 1L : 0L);
    }

    /// <summary>
    /// Sends only the id and returns the row count the procedure reports to ExecuteAsync.
    /// </summary>
    public async Task<int> ToggleActive(long dealId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@DealId", dealId, DbType.Int64);
        return await conn.ExecuteAsync(
            "DisableEnableDealByDealID",
            p,
            commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Same shape as ToggleActive: the id goes in and the reported row count comes out.
    /// </summary>
    public async Task<int> Delete(long dealId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@DealId", dealId, DbType.Int64);
        return await conn.ExecuteAsync(
            "DeleteDealByDealID",
            p,
            commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Codes are added in a fixed order, adult 0, child 1, infant 2, so adult plus infant gives 0,2
    /// and no flags gives an empty string.
    /// </summary>
    private static string BuildPassengerTypeValue(SaveDealManagementRequest req)
    {
        var parts = new List<string>();
        if (req.IsAdult) parts.Add("0");
        if (req.IsChild) parts.Add("1");
        if (req.IsInfant) parts.Add("2");
        return string.Join(",", parts);
    }

    // Accepts alternative column aliases returned by the SPs
    private static DealManagementRow MapRow(IDictionary<string, object?> d) => new()
    {
        DealId = RowAccess.GetLong(d, "DealId"),
        DealName = RowAccess.GetString(d, "DealName"),
        DealCode = RowAccess.GetString(d, "DealCode"),
        ContractType = RowAccess.GetString(d, "ContractType"),
        AccountCode = RowAccess.GetString(d, "AccountCode"),
        AirlineCode = RowAccess.GetString(d, "AirlineCode"),
        FlightNo = RowAccess.GetString(d, "FlightNo"),
        Origin = RowAccess.GetString(d, "Origin"),
        Destination = RowAccess.GetString(d, "Destination"),
        BookingClass = RowAccess.GetString(d, "BookingClass"),
        CabinType = RowAccess.GetString(d, "CabinType"),
        FOP = RowAccess.GetString(d, "FOP"),
        OSI = RowAccess.GetString(d, "OSI"),
        Discount = RowAccess.GetString(d, "Discount"),
        Markup = RowAccess.GetString(d, "Markup"),
        AirlineDiscount = RowAccess.GetString(d, "AirlineDiscount"),
        BookingFrom = RowAccess.GetDateTime(d, "BookingFrom"),
        BookingTo = RowAccess.GetDateTime(d, "BookingTo"),
        TravelFrom = RowAccess.GetDateTime(d, "TravelFrom"),
        TravelTo = RowAccess.GetDateTime(d, "TravelTo"),
        IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
        IataBranchName = RowAccess.GetString(d, "IATABranchName") ?? RowAccess.GetString(d, "IataBranchName") ?? RowAccess.GetString(d, "BranchName"),
        AgencyId = RowAccess.GetInt(d, "AgencyId"),
        AgencyName = RowAccess.GetString(d, "AgencyName"),
        APIID = RowAccess.GetInt(d, "APIID"),
        APIName = RowAccess.GetString(d, "APIName"),
        HapId = RowAccess.GetInt(d, "HapId"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
        IsMetaSearch = RowAccess.GetBool(d, "IsMetaSearch"),
        MetaType = RowAccess.GetInt(d, "MetaType"),
        IsOneWay = RowAccess.GetBool(d, "OneWay") || RowAccess.GetBool(d, "IsOneWay"),
        IsRoundTrip = RowAccess.GetBool(d, "RoundTrip") || RowAccess.GetBool(d, "IsRoundTrip"),
        IsAdult = RowAccess.GetBool(d, "Adult") || RowAccess.GetBool(d, "IsAdult"),
        IsChild = RowAccess.GetBool(d, "Child") || RowAccess.GetBool(d, "IsChild"),
        IsInfant = RowAccess.GetBool(d, "Infant") || RowAccess.GetBool(d, "IsInfant"),
        IsEconomy = RowAccess.GetBool(d, "IsEconomy"),
        IsPremiumEconomy = RowAccess.GetBool(d, "IsPremiumEconomy"),
        IsBusinessClass = RowAccess.GetBool(d, "IsBusinessClass"),
        IsFirstClass = RowAccess.GetBool(d, "IsFirstClass"),
        UserName = RowAccess.GetString(d, "UserName"),
        CreatedDate = RowAccess.GetDateTime(d, "CreatedDate"),
        DealDescription = RowAccess.GetString(d, "DealDescription"),
        PassengerTypeValue = RowAccess.GetString(d, "PassengerTypeValue"),
        SaleChanel = RowAccess.GetString(d, "SaleChanel"),
        FareType = RowAccess.GetString(d, "FareType"),
    };
}
