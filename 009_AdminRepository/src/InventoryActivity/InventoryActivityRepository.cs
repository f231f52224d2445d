/*
 * Reads, saves, disables, deletes and copies activity records by calling one stored procedure per
 * operation through Dapper. Each public method opens its own connection from the injected factory,
 * fills named parameters and disposes the connection when it returns. Reads go through GetList,
 * whose rows are turned into DTOs by Map. GetById is GetList with only the id set. Save and
 * Duplicate return the id the procedure yields.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Admin.Repository.InventoryActivity;

public class InventoryActivityRepository : IInventoryActivityRepository
{
    /// <summary>
    /// Connection factory; the repository holds no connection of its own, so concurrent calls never
    /// share one.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    public InventoryActivityRepository(IDbConnectionFactory cf) => _cf = cf;

    /// <summary>
    /// Passes every filter field to the procedure; null names become empty strings, so a filter
    /// with no names set still sends both name parameters.
    /// </summary>
    public async Task<List<InventoryActivityDTO>> GetList(InventoryActivityFilter f)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@ActivityMasterId", f.IActivityMasterId, DbType.Int64);
        p.Add("@ActivityContractName", f.ActivityContractName ?? string.Empty, DbType.String);
        p.Add("@ActivityName", f.ActivityName ?? string.Empty, DbType.String);
        p.Add("@isOnlyActive", f.OnlyActive, DbType.Boolean);
        p.Add("@ContractCreatedUserId", f.ContractCreatorUserId, DbType.Int32);
        p.Add("@IATABranchId", f.IATABranchId, DbType.Int32);
        // Always sent as 0, whatever the filter holds.
        p.Add("@CreatedAgencyId", 0, DbType.Int32);
        // Any exception from the query or from Map is rethrown to the caller, so an empty result
        // means no match.
        try
        {
            var rows = await conn.QueryAsync("GetIActivityBasic", p, commandType: CommandType.StoredProcedure);
            // Dapper's untyped rows are read as column-name dictionaries so Map can look columns
            // up by name and fall back between alternatives.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch { throw; }
    }

    /// <summary>
    /// Inherits GetList's error handling: a failed query throws, while an unknown id returns null.
    /// </summary>
    public async Task<InventoryActivityDTO?> GetById(long id)
        => (await GetList(new InventoryActivityFilter { IActivityMasterId = id })).FirstOrDefault();

    /// <summary>
    /// Like GetList this lets a database error reach the caller. Arguments given
    /// by the caller take precedence over the DTO or default to 0 or empty.
    /// </summary>
    public async Task<long> Save(InventoryActivityDTO dto, int? createdByUserId, int? iataBranchId, int? agencyId, string? agencyName)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@ActivityMasterId", dto.IActivityMasterId, DbType.Int64);
        p.Add("@ActivityName", dto.ActivityName, DbType.String);
        p.Add("@ActivityNameAr", dto.ActivityNameAr, DbType.String);
        p.Add("@ActivityOverView", dto.ActivityOverView, DbType.String);
        p.Add("@ActivityOverViewAr", dto.ActivityOverViewAr, DbType.String);
        // Blank, null or non-integer text becomes 0; for example "4" gives 4, while "4.5" and
        // "abc" both give 0.
        p.Add("@ActivityRating", string.IsNullOrWhiteSpace(dto.ActivityRating) ? 0 : (int.TryParse(dto.ActivityRating, out var r) ? r : 0), DbType.Int32);
        p.Add("@ActivityLocation", dto.ActivityLocation, DbType.String);
        p.Add("@ActivityLocationCode", dto.ActivityLocationCode, DbType.String);
        p.Add("@ActivityLocationAr", dto.ActivityLocationAr, DbType.String);
        p.Add("@ActivityDescription", dto.ActivityDescription, DbType.String);
        p.Add("@ActivityDescriptionAr", dto.ActivityDescriptionAr, DbType.String);
        p.Add("@ActivityFromDate", dto.ActivityFromDate, DbType.DateTime);
        p.Add("@ActivityToDate", dto.ActivityToDate, DbType.DateTime);
        p.Add("@ActivityStock", dto.ActivityStock, DbType.Int32);
        // TrimEnd removes every trailing comma, so "1,2,3," becomes "1,2,3" and "1,,," becomes
        // "1"; null becomes an empty string. The same rule is used for the other list parameters
        // below.
        p.Add("@BasicCategoryTypeList", (dto.BasicCategoryTypeList ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@chkIsActivityTime", dto.IsActivityTime, DbType.Boolean);
        p.Add("@ActivityPeriodFrom", dto.ActivityPeriodFrom, DbType.Int32);
        p.Add("@ActivityPeriodTo", dto.ActivityPeriodTo, DbType.Int32);
        p.Add("@ActivityWhatsToExpect", dto.ActivityWhatsToExpect, DbType.String);
        p.Add("@ActivityMeetingPickup", dto.ActivityMeetingPickup, DbType.String);
        p.Add("@ActivityWhatsToExpectAr", dto.ActivityWhatsToExpectAr, DbType.String);
        p.Add("@ActivityMeetingPickupAr", dto.ActivityMeetingPickupAr, DbType.String);
        p.Add("@BasicWhatsToIncludeList", (dto.BasicWhatsToIncludeList ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@BasicWhatsToExcludeList", (dto.BasicWhatsToExcludeList ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@TimeType", dto.TimeType, DbType.String);
        // Sent as given, without ActivityContractPrefix, which Map splits off when reading.
        p.Add("@ActivityContractName", dto.ActivityContractName, DbType.String);
        p.Add("@ActivityCurrency", dto.ActivityCurrency, DbType.String);
        p.Add("@PackageTypeId", (dto.PackageTypeId ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@SupplierId", dto.SupplierId, DbType.Int64);
        p.Add("@ServiceTypeId", dto.ServiceTypeId, DbType.Int32);
        p.Add("@ActivityTimeCombined", dto.ActivityTimeCombined, DbType.String);
        p.Add("@SalesChannel", (dto.SalesChannel ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@TicketType", dto.TicketType, DbType.Int32);
        p.Add("@TourThemeList", (dto.TourThemeList ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@OperationalDays", (dto.OperationalDays ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@ContractCreatedUserId", createdByUserId ?? 0, DbType.Int32);
        // The caller's branch wins; the DTO's branch is used only when the argument is null.
        p.Add("@IATABranchId", iataBranchId ?? dto.IATABranchId, DbType.Int32);
        p.Add("@ContractCreatedAgencyId", agencyId ?? 0, DbType.Int32);
        p.Add("@ContractCreatedAgencyName", agencyName ?? string.Empty, DbType.String);
        // The procedure's first result value is taken as the saved activity's id.
        var o = await conn.ExecuteScalarAsync("SaveIActivityBasic", p, commandType: CommandType.StoredProcedure);
        // A null result gives 0; otherwise the value is converted to long whatever its numeric
        // type.
        return o is null ? 0 : Convert.ToInt64(o);
    }

    /// <summary>
    /// One procedure serves both actions: onlyDisable true asks it to disable, false to delete. The
    /// return value is the row count Dapper reports.
    /// </summary>
    public async Task<int> Delete(long id, bool onlyDisable)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@ActivityMasterId", id, DbType.Int64);
        p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
        return await conn.ExecuteAsync("DeleteIActivityBasic", p, commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Returns the id the procedure yields for the copy, or 0 when it yields null.
    /// </summary>
    public async Task<long> Duplicate(long id)
    {
        using var conn = _cf.Create();
        var p = new DynamicParameters();
        p.Add("@ActivityMasterId", id, DbType.Int64);
        var o = await conn.ExecuteScalarAsync("DuplicateIActivityBasicSave", p, commandType: CommandType.StoredProcedure);
        return o is null ? 0 : Convert.ToInt64(o);
    }

    /// <summary>
    /// Maps one row to a DTO, tolerating alternative column names: IActivityMasterId falls back to
    /// ActivityMasterId and SupplierId to InventorySupplierId when the first reads 0.
    /// IsActivityTime is true if either of its two columns is true. SupplierName takes the first
    /// non-null of three columns.
    /// </summary>
    private static InventoryActivityDTO Map(IDictionary<string, object> d)
    {
        var raw = RowAccess.GetString(d, "ActivityContractName");
        string? prefix = null; var name = raw;
        // The first character is split off as the prefix: "AHoliday" gives prefix "A" and name
        // "Holiday"; an empty string leaves prefix null and name empty, and null leaves both null.
        if (raw != null && raw.Length > 0) { prefix = raw[..1]; name = raw[1..]; }
        return new InventoryActivityDTO
        {
            IActivityMasterId = RowAccess.GetLong(d, "IActivityMasterId")!=0?RowAccess.GetLong(d, "IActivityMasterId"):RowAccess.GetLong(d, "ActivityMasterId"),
            IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
            ActivityContractPrefix = prefix,
            ActivityContractName = name,
            ActivityName = RowAccess.GetString(d, "ActivityName"),
            ActivityNameAr = RowAccess.GetString(d, "ActivityNameAr"),
            ActivityOverView = RowAccess.GetString(d, "ActivityOverView"),
            ActivityOverViewAr = RowAccess.GetString(d, "ActivityOverViewAr"),
            ActivityRating = RowAccess.GetString(d, "ActivityRating"),
            ActivityLocation = RowAccess.GetString(d, "ActivityLocation"),
            ActivityLocationAr = RowAccess.GetString(d, "ActivityLocationAr"),
            ActivityLocationCode = RowAccess.GetString(d, "ActivityLocationCode"),
            ActivityDescription = RowAccess.GetString(d, "ActivityDescription"),
            ActivityDescriptionAr = RowAccess.GetString(d, "ActivityDescriptionAr"),
            ActivityFromDate = RowAccess.GetDateTime(d, "ActivityFromDate"),
            ActivityToDate = RowAccess.GetDateTime(d, "ActivityToDate"),
            ActivityStock = RowAccess.GetInt(d, "ActivityStock"),
            BasicCategoryTypeList = RowAccess.GetString(d, "BasicCategoryTypeList"),
            IsActivityTime = RowAccess.GetBool(d, "chkIsActivityTime")||RowAccess.GetBool(d,"IsActivityTime"),
            ActivityPeriodFrom = RowAccess.GetInt(d, "ActivityPeriodFrom"),
            ActivityPeriodTo = RowAccess.GetInt(d, "ActivityPeriodTo"),
            ActivityWhatsToExpect = RowAccess.GetString(d, "ActivityWhatsToExpect"),
            ActivityWhatsToExpectAr = RowAccess.GetString(d, "ActivityWhatsToExpectAr"),
            ActivityMeetingPickup = RowAccess.GetString(d, "ActivityMeetingPickup"),
            ActivityMeetingPickupAr = RowAccess.GetString(d, "ActivityMeetingPickupAr"),
            BasicWhatsToIncludeList = RowAccess.GetString(d, "BasicWhatsToIncludeList"),
            BasicWhatsToExcludeList = RowAccess.GetString(d, "BasicWhatsToExcludeList"),
            TimeType = RowAccess.GetString(d, "TimeType"),
            ActivityCurrency = RowAccess.GetString(d, "ActivityCurrency"),
            PackageTypeId = RowAccess.GetString(d, "PackageTypeId"),
            SupplierId = RowAccess.GetLong(d, "SupplierId")!=0?RowAccess.GetLong(d, "SupplierId"):RowAccess.GetLong(d, "InventorySupplierId"),
            SupplierName = RowAccess.GetString(d, "InventorySupplierName") ?? RowAccess.GetString(d, "SupplierCompanyName") ?? RowAccess.GetString(d, "SupplierName"),
            ServiceTypeId = RowAccess.GetInt(d, "ServiceTypeId"),
            ActivityTimeCombined = RowAccess.GetString(d, "ActivityTimeCombined"),
            SalesChannel = RowAccess.GetString(d, "SalesChannel"),
            TicketType = RowAccess.GetInt(d, "TicketType"),
            TourThemeList = RowAccess.GetString(d, "TourThemeList"),
            OperationalDays = RowAccess.GetString(d, "OperationalDays"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };
    }
}
