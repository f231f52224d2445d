/*
 * Supplier markup rows are read and written only through stored procedures, and every method opens
 * and disposes its own connection from the factory. Results come back as DTO lists through Dapper.
 * SaveOne turns a request into two encoded strings, a net markup and a comma-separated breakdown,
 * before it calls the upsert procedure. Toggle and Delete share one ID-table helper and return the
 * affected-row count. Nothing is shared between calls except the factory, so calls need no
 * particular order.
 */
using System.Data;
using System.Globalization;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.SupplierMarkup;

public class SupplierMarkupRepository : ISupplierMarkupRepository
{
    private readonly IDbConnectionFactory _cf;
    public SupplierMarkupRepository(IDbConnectionFactory cf) { _cf = cf; }

    public async Task<List<SupplierMarkupListRow>> GetList(int mode, long agencyId, int iataBranchId, int apiId, int transactionTypeId, string? filterName)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@Mode", mode, DbType.Int32);
        p.Add("@AgencyId", agencyId, DbType.Int64);
        p.Add("@IATABranchId", iataBranchId, DbType.Int32);
        p.Add("@APIId", apiId, DbType.Int32);
        p.Add("@TransactionTypeId", transactionTypeId, DbType.Int32);
        // A blank or whitespace-only filter is sent as null rather than as an empty string.
        p.Add("@filterName", string.IsNullOrWhiteSpace(filterName) ? null : filterName, DbType.String);
        return (await conn.QueryAsync<SupplierMarkupListRow>(
            "SelectAllAirlineMarkupSettingsByAgency", p, commandType: CommandType.StoredProcedure)).ToList();
    }

    public async Task<List<SupplierMarkupDetail>> GetByUniqueId(long markupId, string uniqueId)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@MarkupID", markupId, DbType.Int64);
        // A null uniqueId is sent as an empty string.
        p.Add("@UniqueId", uniqueId ?? string.Empty, DbType.String);
        return (await conn.QueryAsync<SupplierMarkupDetail>(
            "SelectAllAirlineMarkupSettingsByMarkupID", p, commandType: CommandType.StoredProcedure)).ToList();
    }

    // Add/update one combination.
    public async Task<long> SaveOne(SaveSupplierMarkupRequest req, string supplierCode, string uniqueId, long existingMarkupId, string userName)
    {
        // The BaseFare, JN, WO and YQ amounts are written only when Mode is 2. In every other mode
        // each amount is "0", but it still keeps its own %/$ symbol.
        bool flat = req.Mode == 2;

        // Fmt drops trailing zeros and keeps up to four decimals, so 2.50 gives "2.5" and 1.23456
        // gives "1.2346".
        string fare = Fmt(req.PerPersonMarkup) + Sym(req.PerPersonIsPercentage);
        string baseFare = (flat ? Fmt(req.BaseFare) : "0") + Sym(req.BaseFareIsPercentage);
        // An empty tax label falls back to the fixed code. For example, Mode 2 with JN=12.5,
        // JNIsPercentage false and no label gives "JN-12.5$".
        string jn = (string.IsNullOrEmpty(req.TaxTypeJNTxt) ? "JN" : req.TaxTypeJNTxt) + "-" + (flat ? Fmt(req.JN) : "0") + Sym(req.JNIsPercentage);
        string wo = (string.IsNullOrEmpty(req.TaxTypeWOTxt) ? "WO" : req.TaxTypeWOTxt) + "-" + (flat ? Fmt(req.WO) : "0") + Sym(req.WOIsPercentage);
        string yq = (string.IsNullOrEmpty(req.TaxTypeYQTxt) ? "YQ" : req.TaxTypeYQTxt) + "-" + (flat ? Fmt(req.YQ) : "0") + Sym(req.YQIsPercentage);
        // For example, Mode 1 with PerPersonMarkup=5, PerPersonIsPercentage true and all other
        // flags false gives "5%,0$,JN-0$,WO-0$,YQ-0$".
        string totalMarkup = $"{fare},{baseFare},{jn},{wo},{yq}";
        string markUp = Fmt(req.NetMarkup) + Sym(req.NetMarkupIsPercentage);

        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@Name", req.Name ?? string.Empty, DbType.String);
        p.Add("@MarkupID", existingMarkupId, DbType.Int64);
        p.Add("@MarkUp", markUp, DbType.String);
        p.Add("@APIID", req.APIID, DbType.Int32);
        p.Add("@AirLineCode", supplierCode, DbType.String);
        p.Add("@AgencyId", req.AgencyId, DbType.Int64);
        // The date is stamped from the server's local clock, not UTC.
        p.Add("@Date", DateTime.Now, DbType.DateTime);
        p.Add("@TransactionTypeId", req.TransactionTypeId, DbType.Int32);
        // An empty booking class or cabin type is sent as "All".
        p.Add("@Bookingclass", string.IsNullOrEmpty(req.BookingClass) ? "All" : req.BookingClass, DbType.String);
        p.Add("@Cabintype", string.IsNullOrEmpty(req.CabinType) ? "All" : req.CabinType, DbType.String);
        // The exclusion flags go out as 1.0/0.0 doubles, not as booleans.
        p.Add("@IsGeneralmarkupExcluded", req.IsGeneralMarkupExcluded ? 1.0 : 0.0, DbType.Double);
        p.Add("@IsDestinationwisemarkupExcluded", req.IsDestinationWiseMarkupExcluded ? 1.0 : 0.0, DbType.Double);
        p.Add("@IsMetaSearch", req.IsMetaSearch, DbType.Boolean);
        p.Add("@IATABranchId", req.IATABranchId, DbType.Int32);
        p.Add("@TotalMarkup", totalMarkup, DbType.String);
        p.Add("@HapId", req.HapId, DbType.Int32);
        p.Add("@IsActive", req.IsActive, DbType.Boolean);
        p.Add("@Disable", false, DbType.Boolean);
        // MetaType is sent only when IsMetaSearch is set; otherwise it is 0.
        p.Add("@MetaType", req.IsMetaSearch ? req.MetaType : 0, DbType.Int32);
        // This is seeded with the existing ID and read back below when the procedure returns no
        // scalar.
        p.Add("@MarkupIdReturn", existingMarkupId, DbType.Int32, ParameterDirection.InputOutput);
        p.Add("@CityCode", string.Empty, DbType.String);
        p.Add("@SearchType", string.Empty, DbType.String);
        // Any positive existing ID marks the call as an edit, and 0 marks an insert.
        p.Add("@EditFlag", existingMarkupId > 0 ? 1 : 0, DbType.Int32);
        p.Add("@ApplyTotalAmount", false, DbType.Boolean);
        p.Add("@UserName", userName ?? string.Empty, DbType.String);
        p.Add("@UniqueId", uniqueId, DbType.String);
        p.Add("@IsDelete", false, DbType.Boolean);

        // A non-null scalar from the procedure wins. Otherwise the output parameter is used, and 0
        // is returned when that is null too.
        var scalar = await conn.ExecuteScalarAsync("UpdateAirlineMarkupSettingsByAgencyByID", p, commandType: CommandType.StoredProcedure);
        if (scalar != null && scalar != DBNull.Value)
            return Convert.ToInt64(scalar);

        return p.Get<int?>("@MarkupIdReturn") ?? 0;
    }

    public async Task<int> Toggle(IEnumerable<long> markupIds)
    {
        using var conn = _cf.Create();
        // Duplicate IDs are removed and non-positive IDs are dropped. If nothing is left, the
        // method returns 0 without running the procedure.
        var ids = markupIds.Distinct().Where(i => i > 0).ToArray();
        if (ids.Length == 0) return 0;
        var p = new DynamicParameters();
        p.Add("@ids", BigIntIdTable(ids).AsTableValuedParameter("dbo.BigIntIdList"));
        // The return value is the affected-row count that the procedure reports.
        return await conn.ExecuteAsync("ToggleSupplierMarkupActive", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<int> Delete(IEnumerable<long> markupIds)
    {
        using var conn = _cf.Create();
        // The ID rules are the same as in Toggle: distinct, positive only, and 0 with no database
        // call when the list is empty.
        var ids = markupIds.Distinct().Where(i => i > 0).ToArray();
        if (ids.Length == 0) return 0;
        var p = new DynamicParameters();
        p.Add("@ids", BigIntIdTable(ids).AsTableValuedParameter("dbo.BigIntIdList"));
        return await conn.ExecuteAsync("SoftDeleteSupplierMarkup", p, commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// The table has one long column named Id, and it is sent as the dbo.BigIntIdList table-valued
    /// parameter.
    /// </summary>
    private static DataTable BigIntIdTable(IEnumerable<long> ids)
    {
        var dt = new DataTable();
        dt.Columns.Add("Id", typeof(long));
        foreach (var id in ids) dt.Rows.Add(id);
        return dt;
    }

    // Invariant culture: a "," decimal separator would corrupt the CSV.
    private static string Fmt(double v) => v.ToString("0.####", CultureInfo.InvariantCulture);
    /// <summary>
    /// "%" marks a percentage value, and "$" marks every other value.
    /// </summary>
    private static string Sym(bool isPercent) => isPercent ? "%" : "$";
}
