/*
 * Reads and writes hotel inventory records through four stored procedures using Dapper. Each
 * public method gets a new connection from the injected factory, builds named parameters, runs one
 * procedure and disposes the connection when it returns. GetList maps every returned row to a DTO
 * through Map, and GetById reuses GetList with only the id set. Save sends the full DTO plus the
 * acting user name and returns the scalar from the procedure, while Delete returns the
 * affected-row count. The factory is the only shared state, so calls need no particular order.
 */
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.InventoryHotel;

/// <summary>
/// Holds nothing but the connection factory, so one instance can serve overlapping calls, each on
/// its own connection.
/// </summary>
public class InventoryHotelRepository(IDbConnectionFactory cf) : IInventoryHotelRepository
{
    /// <summary>
    /// Null string filters are sent as empty strings rather than DB nulls, and numeric and boolean
    /// filters are sent exactly as set on the filter object.
    /// </summary>
    public async Task<List<InventoryHotelInformationDTO>> GetList(InventoryHotelFilter f)
    {
        using var conn = cf.Create();

        var p = new DynamicParameters();
        p.Add("@IHotelMasterId", f.IHotelMasterId, System.Data.DbType.Int64);
        p.Add("@HotelContractName", f.HotelContractName ?? string.Empty, System.Data.DbType.String);
        p.Add("@IHotelName", f.IHotelName ?? string.Empty, System.Data.DbType.String);
        p.Add("@SupplierManagementId", f.SupplierManagementId, System.Data.DbType.Int64);
        p.Add("@IHotelChain", f.IHotelChain ?? string.Empty, System.Data.DbType.String);
        p.Add("@IHotelLocation", f.IHotelLocation ?? string.Empty, System.Data.DbType.String);
        // This value and CreatedAgencyId below are fixed at zero, so the filter object cannot
        // narrow results by free-flow tag or creating agency.
        p.Add("@HotelFreeFlowTagsId", 0L, System.Data.DbType.Int64);
        p.Add("@CountryCode", f.CountryCode ?? string.Empty, System.Data.DbType.String);
        p.Add("@CreatedUserId", f.ContractCreatorUserId, System.Data.DbType.Int32);
        p.Add("@IATABranchId", f.IATABranchId, System.Data.DbType.Int32);
        p.Add("@isOnlyActive", f.OnlyActive, System.Data.DbType.Boolean);
        p.Add("@CreatedAgencyId", 0, System.Data.DbType.Int32);

        // Dapper's non-generic QueryAsync yields dynamic rows that also implement
        // IDictionary<string, object>, which is what lets the cast below succeed.
        var rows = await conn.QueryAsync(
            "GetIHotelinformation", p, commandType: System.Data.CommandType.StoredProcedure);

        // Each row becomes one DTO. An empty result gives an empty list, not null.
        return rows.ToList().Cast<IDictionary<string, object>>().Select(Map).ToList();
    }

    /// <summary>
    /// All other filter fields keep their defaults, so OnlyActive goes to the procedure as false.
    /// Returns the first mapped row, or null when the procedure returns no rows.
    /// </summary>
    public async Task<InventoryHotelInformationDTO?> GetById(long id)
        => (await GetList(new InventoryHotelFilter { IHotelMasterId = id })).FirstOrDefault();

    /// <summary>
    /// Returns the value reported by the save procedure as IHotelMasterId, or 0 when it reports nothing.
    /// </summary>
    public async Task<long> Save(InventoryHotelInformationDTO dto, string createdByUser)
    {
        // This connection is disposed when Save returns, including when the procedure throws.
        using var conn = cf.Create();

        var p = new DynamicParameters();
        p.Add("@IHotelMasterId", dto.IHotelMasterId, System.Data.DbType.Int64);
        p.Add("@SupplierManagementId", dto.SupplierManagementId, System.Data.DbType.Int64);
        p.Add("@OnlyHolidayPackage", dto.OnlyHolidayPackage, System.Data.DbType.Boolean);
        p.Add("@IHotelCode", dto.IHotelCode, System.Data.DbType.String);
        p.Add("@IHotelName", dto.IHotelName, System.Data.DbType.String);
        p.Add("@IHotelNameAr", dto.IHotelNameAr, System.Data.DbType.String);
        p.Add("@IHotelRating", dto.IHotelRating, System.Data.DbType.String);
        p.Add("@IHotelChain", dto.IHotelChain, System.Data.DbType.String);
        p.Add("@IHotelAddress", dto.IHotelAddress, System.Data.DbType.String);
        p.Add("@IHotelAddressAr", dto.IHotelAddressAr, System.Data.DbType.String);
        p.Add("@IHotelLocation", dto.IHotelLocation, System.Data.DbType.String);
        p.Add("@IHotelLocationAr", dto.IHotelLocationAr, System.Data.DbType.String);
        p.Add("@IHotelLocationCode", dto.IHotelLocationCode, System.Data.DbType.String);
        p.Add("@CaxIHotelId", dto.CaxIHotelId, System.Data.DbType.Int64);
        p.Add("@CountryCode", dto.CountryCode, System.Data.DbType.String);
        p.Add("@Phone", dto.Phone, System.Data.DbType.String);
        p.Add("@Fax", dto.Fax, System.Data.DbType.String);
        p.Add("@Email", dto.Email, System.Data.DbType.String);
        p.Add("@PostalCode", dto.PostalCode, System.Data.DbType.String);
        p.Add("@Latitude", dto.Latitude, System.Data.DbType.String);
        p.Add("@Longitudes", dto.Longitudes, System.Data.DbType.String);
        p.Add("@IHotelDescription", dto.IHotelDescription, System.Data.DbType.String);
        p.Add("@IHotelDescriptionAr", dto.IHotelDescriptionAr, System.Data.DbType.String);
        p.Add("@IHotelRemarks", dto.IHotelRemarks, System.Data.DbType.String);
        p.Add("@IHotelRemarksAr", dto.IHotelRemarksAr, System.Data.DbType.String);
        p.Add("@IsHDistanceFrom", dto.IsHDistanceFrom, System.Data.DbType.Boolean);
        p.Add("@HotelPlace", dto.HotelPlace, System.Data.DbType.String);
        // TrimEnd removes every trailing comma, so "3,7,12,," is sent as "3,7,12", and a null list
        // is sent as an empty string. The amenities list below is treated the same way, but
        // HotelFreeFlowTagsList is passed through untouched.
        p.Add("@HotelFacilitiesList", (dto.HotelFacilitiesList ?? string.Empty).TrimEnd(','), System.Data.DbType.String);
        // The creating user comes from the method argument, not from the DTO.
        p.Add("@CreatedbyUser", createdByUser, System.Data.DbType.String);
        // HotelContractName is sent exactly as held in the DTO. Save does not join
        // HotelContractPrefix back on, so a DTO produced by Map carries the name without its first
        // character unless the caller restores it.
        p.Add("@HotelContractName", dto.HotelContractName, System.Data.DbType.String);
        p.Add("@HotelCurrency", dto.HotelCurrency, System.Data.DbType.String);
        p.Add("@PackageTypeId", dto.PackageTypeId, System.Data.DbType.String);
        p.Add("@HotelAmenitiesList", (dto.HotelAmenitiesList ?? string.Empty).TrimEnd(','), System.Data.DbType.String);
        p.Add("@HotelSalesValidityFrom", dto.HotelSalesValidityFrom, System.Data.DbType.DateTime);
        p.Add("@HotelSalesValidityTo", dto.HotelSalesValidityTo, System.Data.DbType.DateTime);
        p.Add("@IATABranchId", dto.IATABranchId, System.Data.DbType.Int32);
        p.Add("@HotelFreeFlowTagsList", dto.HotelFreeFlowTagsList, System.Data.DbType.String);
        p.Add("@SalesChannel", dto.SalesChannel, System.Data.DbType.String);
        p.Add("@HotelOnRequest", dto.HotelOnRequest, System.Data.DbType.Boolean);
        p.Add("@FareType", dto.FareType, System.Data.DbType.Int32);
        p.Add("@HotelTravelValidityFrom", dto.HotelTravelValidityFrom, System.Data.DbType.DateTime);
        p.Add("@HotelTravelValidityTo", dto.HotelTravelValidityTo, System.Data.DbType.DateTime);
        // These three creator fields are always sent as fixed values, whatever the DTO holds.
        p.Add("@CreatedUserId", 0, System.Data.DbType.Int32);
        p.Add("@ContractCreatedAgencyId", 0, System.Data.DbType.Int32);
        p.Add("@ContractCreatedAgencyName", string.Empty, System.Data.DbType.String);

        // ExecuteScalarAsync returns the first column of the first row, or null when the procedure
        // returns no rows.
        var scalar = await conn.ExecuteScalarAsync(
            "SaveIHotelinformation", p, commandType: System.Data.CommandType.StoredProcedure);
        // Convert.ToInt64 accepts any numeric or numeric-string scalar, so a decimal 42 comes back
        // as 42L. A null scalar becomes 0.
        return scalar == null ? 0L : Convert.ToInt64(scalar);
    }

    public async Task<int> Delete(long id, bool onlyDisable)
    {
        using var conn = cf.Create();

        var p = new DynamicParameters();
        p.Add("@IHotelMasterId", id, System.Data.DbType.Int64);
        p.Add("@isOnlyDisable", onlyDisable, System.Data.DbType.Boolean);

        // Returns the affected-row count that ExecuteAsync reports for the procedure call.
        return await conn.ExecuteAsync(
            "DeleteIHotelinformation", p, commandType: System.Data.CommandType.StoredProcedure);
    }

    // ----- private -----
    private static InventoryHotelInformationDTO Map(IDictionary<string, object> d)
    {
        // Strip the leading 1-char prefix for the API/UI, and derive HotelContractPrefix from it.
        var rawContract = RowAccess.GetString(d, "HotelContractName");
        // Worked example for the contract split: a stored value of "K2024-A" gives
        // HotelContractPrefix "K" and HotelContractName "2024-A". A one-character value "K" gives
        // the prefix "K" and an empty name. A null or empty value keeps the name unchanged and
        // sets the prefix to null. Note that SupplierManagementName is read from the
        // SupplierCompanyName column, so the column names here do not always match the DTO
        // property names.
        return new InventoryHotelInformationDTO
        {
            IHotelMasterId       = RowAccess.GetLong(d, "IHotelMasterId"),
            SupplierManagementId = RowAccess.GetLong(d, "SupplierManagementId"),
            SupplierManagementName = RowAccess.GetString(d, "SupplierCompanyName"),
            OnlyHolidayPackage   = RowAccess.GetBool(d, "OnlyHolidayPackage"),
            IHotelCode           = RowAccess.GetString(d, "IHotelCode"),
            IHotelName           = RowAccess.GetString(d, "IHotelName"),
            IHotelNameAr         = RowAccess.GetString(d, "IHotelNameAr"),
            HotelContractName    = rawContract?.Length > 0 ? rawContract[1..] : rawContract,
            HotelContractPrefix  = rawContract?.Length > 0 ? rawContract[..1] : null,
            IHotelRating         = RowAccess.GetString(d, "IHotelRating"),
            IHotelChain          = RowAccess.GetString(d, "IHotelChain"),
            IHotelAddress        = RowAccess.GetString(d, "IHotelAddress"),
            IHotelAddressAr      = RowAccess.GetString(d, "IHotelAddressAr"),
            IHotelLocation       = RowAccess.GetString(d, "IHotelLocation"),
            IHotelLocationAr     = RowAccess.GetString(d, "IHotelLocationAr"),
            IHotelLocationCode   = RowAccess.GetString(d, "IHotelLocationCode"),
            CaxIHotelId          = RowAccess.GetLong(d, "CaxIHotelId"),
            CountryCode          = RowAccess.GetString(d, "CountryCode"),
            Phone                = RowAccess.GetString(d, "Phone"),
            Fax                  = RowAccess.GetString(d, "Fax"),
            Email                = RowAccess.GetString(d, "Email"),
            PostalCode           = RowAccess.GetString(d, "PostalCode"),
            Latitude             = RowAccess.GetString(d, "Latitude"),
            Longitudes           = RowAccess.GetString(d, "Longitudes"),
            IHotelDescription    = RowAccess.GetString(d, "IHotelDescription"),
            IHotelDescriptionAr  = RowAccess.GetString(d, "IHotelDescriptionAr"),
            IHotelRemarks        = RowAccess.GetString(d, "IHotelRemarks"),
            IHotelRemarksAr      = RowAccess.GetString(d, "IHotelRemarksAr"),
            HotelFacilitiesList  = RowAccess.GetString(d, "HotelFacilitiesList"),
            HotelAmenitiesList   = RowAccess.GetString(d, "HotelAmenitiesList"),
            IsHDistanceFrom      = RowAccess.GetBool(d, "IsHDistanceFrom"),
            HotelPlace           = RowAccess.GetString(d, "HotelPlace"),
            HotelCurrency        = RowAccess.GetString(d, "HotelCurrency"),
            PackageTypeId        = RowAccess.GetString(d, "PackageTypeId"),
            HotelSalesValidityFrom  = RowAccess.GetDateTimeOrMin(d, "HotelSalesValidityFrom"),
            HotelSalesValidityTo    = RowAccess.GetDateTimeOrMin(d, "HotelSalesValidityTo"),
            HotelTravelValidityFrom = RowAccess.GetDateTimeOrMin(d, "HotelTravelValidityFrom"),
            HotelTravelValidityTo   = RowAccess.GetDateTimeOrMin(d, "HotelTravelValidityTo"),
            HotelFreeFlowTagsId     = RowAccess.GetLong(d, "HotelFreeFlowTagsId"),
            HotelFreeFlowTagsList   = RowAccess.GetString(d, "HotelFreeFlowTagsList"),
            SalesChannel         = RowAccess.GetString(d, "SalesChannel"),
            HotelOnRequest       = RowAccess.GetBool(d, "HotelOnRequest"),
            FareType             = RowAccess.GetInt(d, "FareType"),
            IATABranchId         = RowAccess.GetInt(d, "IATABranchId"),
            IsActive             = RowAccess.GetBool(d, "IsActive"),
        };
    }
}
