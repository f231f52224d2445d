/*
 * Wraps the markup stored procedures: each public method opens its own connection from the
 * injected factory, binds typed Dapper parameters, runs one procedure and disposes the connection
 * before returning. Save flattens the request's per-person, base-fare and three tax values into
 * one comma-separated markup string, plus a separate net-markup string, with each number formatted
 * by Fmt and followed by the sign from Sym. Only the factory is kept between calls, so the methods
 * can run in any order.
 */
using System.Data;
using Admin.DTO;
using Dapper;
using Admin.DataTypes;
using Admin.Repository.Connection;

namespace Admin.Repository.GeneralMarkup;

public class GeneralMarkupRepository : IGeneralMarkupRepository
{
    private readonly IDbConnectionFactory _cf;
    public GeneralMarkupRepository(IDbConnectionFactory cf) { _cf = cf; }

    public async Task<List<GeneralMarkupListRow>> GetList(
        int mode, int agencyId, int iataBranchId, int apiId,
        int transactionTypeId, string? filterName, int companyId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@APIId",           apiId,           DbType.Int32);
        p.Add("@Mode",            mode,             DbType.Int32);
        p.Add("@IATABranchId",    iataBranchId,    DbType.Int32);
        p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
        p.Add("@AgencyId",        agencyId,         DbType.Int32);
        p.Add("@CompanyID",       companyId,        DbType.Int32);
        // A blank or whitespace-only filter is sent as null rather than as empty text.
        p.Add("@filterName",      string.IsNullOrWhiteSpace(filterName) ? null : filterName, DbType.String);

        var rows = await conn.QueryAsync<GeneralMarkupListRow>(
            "SelectMarkupHistoryCommon", p,
            commandType: CommandType.StoredProcedure);
        // The rows are copied into a list while the connection is still open, and the result is an
        // empty list when nothing matches.
        return rows.ToList();
    }

    public async Task<GeneralMarkupDetail?> GetById(long markupId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@MarkupId", markupId, DbType.Int64);
        // Returns null when no row matches the id.
        return await conn.QueryFirstOrDefaultAsync<GeneralMarkupDetail>(
            "SelectMarkupById", p,
            commandType: CommandType.StoredProcedure);
    }

    public async Task<long> Save(SaveGeneralMarkupRequest req, string userName)
    {
        // When this is false, the base-fare and tax amounts are sent as "0", but they keep their
        // percent or dollar signs and their tax codes. The per-person amount is always formatted
        // from the request.
        bool detailed = req.IsDetailedView;

        // Build composite Markup: "PerPerson,BaseFare,Tax1,Tax2,Tax3"
        string perPersonStr = Fmt(req.PerPersonMarkup) + Sym(req.PerPersonIsPercentage);
        string baseFareStr  = (detailed ? Fmt(req.BaseFareVal)   : "0") + Sym(req.BaseFareIsPercentage);
        // For example, an empty code with detailed true, a value of 2.5 and percentage true gives
        // "JN-2.5%".
        string tax1Str = (string.IsNullOrEmpty(req.TaxType1Txt) ? "JN" : req.TaxType1Txt)
                         + "-" + (detailed ? Fmt(req.TaxType1Val) : "0") + Sym(req.TaxType1IsPercentage);
        string tax2Str = (string.IsNullOrEmpty(req.TaxType2Txt) ? "WO" : req.TaxType2Txt)
                         + "-" + (detailed ? Fmt(req.TaxType2Val) : "0") + Sym(req.TaxType2IsPercentage);
        string tax3Str = (string.IsNullOrEmpty(req.TaxType3Txt) ? "YQ" : req.TaxType3Txt)
                         + "-" + (detailed ? Fmt(req.TaxType3Val) : "0") + Sym(req.TaxType3IsPercentage);
        // For example, a flat per-person amount of 10, not detailed and all other flags false,
        // with empty tax codes, gives "10$,0$,JN-0$,WO-0$,YQ-0$".
        string markupStr = $"{perPersonStr},{baseFareStr},{tax1Str},{tax2Str},{tax3Str}";

        // The net markup goes separately as @PersonMarkup, so 5 with percentage true becomes "5%".
        string personMarkupStr = Fmt(req.NetMarkup) + Sym(req.NetMarkupIsPercentage);

        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@Name",           req.Name ?? string.Empty,  DbType.String);
        p.Add("@MarkupId",       req.MarkupId,               DbType.Int64);
        p.Add("@APIId",          req.APIId,                  DbType.Int32);
        p.Add("@Markup",         markupStr,                  DbType.String);
        p.Add("@Date",           DateTime.Now,               DbType.DateTime);
        p.Add("@IsDomestic",     false,                      DbType.Boolean);
        p.Add("@IsActive",       req.IsActive,               DbType.Boolean);
        p.Add("@IATABranchId",   req.IATABranchId,           DbType.Int32);
        p.Add("@TransactionTypeId", req.TransactionTypeId,  DbType.Int32);
        p.Add("@BookingClass",   string.IsNullOrEmpty(req.BookingClass) ? "All" : req.BookingClass, DbType.String);
        p.Add("@CabinType",      string.IsNullOrEmpty(req.CabinType)    ? "All" : req.CabinType,    DbType.String);
        p.Add("@AgencyId",       req.AgencyId,               DbType.Int64);
        p.Add("@IsMetaSearch",   req.IsMetaSearch,           DbType.Boolean);
        p.Add("@HapId",          req.HapId,                  DbType.Int32);
        p.Add("@PersonMarkup",   personMarkupStr,            DbType.String);
        // MetaType is passed only for meta-search markups, and 0 is sent otherwise.
        p.Add("@MetaType",       req.IsMetaSearch ? req.MetaType : 0, DbType.Int32);
        p.Add("@ApplyTotalAmount", false,                    DbType.Boolean);
        p.Add("@Disable",        false,                      DbType.Boolean);
        p.Add("@SubTransaction", req.SubPropertyId,          DbType.Int32);
        // A MarkupId above zero marks the call as an edit, and zero or a negative id marks a new
        // record.
        p.Add("@EditFlag",       req.MarkupId > 0 ? 1 : 0,  DbType.Int32);
        p.Add("@SearchType",     string.Empty,               DbType.String);
        p.Add("@UserName",       userName ?? string.Empty,   DbType.String);
        p.Add("@IsDelete",       false,                      DbType.Boolean);

        object? result = await conn.ExecuteScalarAsync(
            "InsertMarkupDetails", p,
            commandType: CommandType.StoredProcedure);
        // A null scalar becomes 0. Any other value goes through Convert.ToInt64, which throws if
        // the value is not numeric.
        return result == null ? 0 : Convert.ToInt64(result);
    }

    /// <summary>
    /// The anonymous object's property names become the procedure parameters id and IsActive. The
    /// return value is the count that ExecuteAsync reports.
    /// </summary>
    public async Task<int> ToggleActive(long markupId, bool nextValue)
    {
        using var conn = _cf.Create();
        return await conn.ExecuteAsync(
            "SetGeneralMarkupActive",
            new { id = markupId, IsActive = nextValue },
            commandType: CommandType.StoredProcedure);
    }

    public async Task<int> Delete(long markupId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@MarkupId", markupId, DbType.Int64);
        return await conn.ExecuteAsync(
            "DeleteMarkupByMarkupId", p,
            commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Gives at most four decimals and drops trailing zeros, so 12.50 becomes "12.5" and 3.14159
    /// becomes "3.1416". The invariant culture keeps a dot as the decimal separator whatever the
    /// server culture is.
    /// </summary>
    private static string Fmt(double v) =>
        v.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture);

    private static string Sym(bool isPercent) => isPercent ? "%" : "$";
}
