/*
 * Turns supplier filters and edits into stored procedure calls through Dapper. Each method creates
 * its own connection from the injected factory and disposes it when the method ends. GetList sends
 * every filter field, replacing null text with an empty string, and turns each returned row into a
 * DTO through Map. GetById reuses GetList with only the id set and keeps the first row. Save and
 * Delete return the value ExecuteAsync reports. GetTransportTypes maps its rows straight onto the
 * option type by column name.
 */
using System.Data;
using Admin.Repository.Connection;
using global::Dapper;
using Admin.DTO;

namespace Admin.Repository.InventorySupplier;

public class InventorySupplierRepository : IInventorySupplierRepository
{
    /// <summary>
    /// The factory is the only state shared between calls. Every method calls Create once, so no
    /// connection outlives a single call.
    /// </summary>
    private readonly IDbConnectionFactory _connectionFactory;

    public InventorySupplierRepository(IDbConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public async Task<List<InventorySupplierDTO>> GetList(InventorySupplierFilter f, int createdByUserId)
    {
        // await using disposes the connection when the method returns or throws, so the rows must
        // be fully read before returning.
        await using var conn = _connectionFactory.Create();

        var p = new DynamicParameters();
        // GetById fills only this field, so the same procedure serves both the list and the
        // single-record lookup.
        p.Add("@SupplierManagementId", f.SupplierManagementId, DbType.Int64);
        // A null text filter is sent as an empty string, never as a database null. For example, a
        // filter with only City set still sends "" for the company name, user id, code, phones and
        // products.
        p.Add("@SupplierCompanyName", f.CompanyName ?? "", DbType.String);
        p.Add("@SupplierUserId", f.UserId ?? "", DbType.String);
        p.Add("@SupplierCode", f.SupplierCode ?? "", DbType.String);
        p.Add("@SupplierCity", f.City ?? "", DbType.String);
        p.Add("@SupplierTelephone1", f.OfficePhone ?? "", DbType.String);
        p.Add("@ContactMobileNo", f.MobileNo ?? "", DbType.String);
        p.Add("@Products", f.ProductsList ?? "", DbType.String);
        p.Add("@isOnlyActive", f.OnlyActive, DbType.Boolean);
        // The caller's user id goes with every list query, GetById included.
        p.Add("@CreatedBy", createdByUserId, DbType.Int32);

        // The untyped QueryAsync returns dynamic rows that also implement a string-keyed
        // dictionary. The cast lets Map look up each column by name.
        var rows = await conn.QueryAsync("GetInventorySupplierMaster", p, commandType: CommandType.StoredProcedure);
        return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
    }

    public async Task<InventorySupplierDTO?> GetById(long supplierManagementId, int createdByUserId)
    {
        var list = await GetList(new InventorySupplierFilter { SupplierManagementId = supplierManagementId }, createdByUserId);
        // FirstOrDefault returns null when the procedure yields no row and ignores any extra rows.
        return list.FirstOrDefault();
    }

    public async Task<long> Save(InventorySupplierDTO dto, int createdByUserId)
    {
        await using var conn = _connectionFactory.Create();

        var p = new DynamicParameters();
        // The DTO's id is passed unchanged. Any difference between creating and updating a
        // supplier lies in the procedure, not here.
        p.Add("@SupplierManagementId", dto.SupplierManagementId, DbType.Int64);
        p.Add("@SupplierCode", dto.SupplierCode, DbType.String);
        p.Add("@SupplierAlternativeCode", dto.SupplierAlternativeCode, DbType.String);
        p.Add("@SupplierCompanyName", dto.SupplierCompanyName, DbType.String);
        p.Add("@SupplierUserId", dto.SupplierUserId, DbType.String);
        p.Add("@SupplierAddress", dto.SupplierAddress, DbType.String);
        p.Add("@SupplierCity", dto.SupplierCity, DbType.String);
        p.Add("@SupplierState", dto.SupplierState, DbType.String);
        p.Add("@SupplierCountryCode", dto.SupplierCountryCode, DbType.String);
        p.Add("@SupplierTelephone1", dto.SupplierTelephone1, DbType.String);
        p.Add("@SupplierTelephone2", dto.SupplierTelephone2, DbType.String);
        p.Add("@SupplierMobile", dto.SupplierMobile, DbType.String);
        p.Add("@SupplierFax", dto.SupplierFax, DbType.String);
        p.Add("@ContactNameTitle", dto.ContactNameTitle, DbType.String);
        p.Add("@ContactName", dto.ContactName, DbType.String);
        p.Add("@ContactDesignation", dto.ContactDesignation, DbType.String);
        // ProductsList is sent as @Products, the same name Map reads back from the "Products"
        // column.
        p.Add("@Products", dto.ProductsList, DbType.String);
        p.Add("@ContactMobileNo", dto.ContactMobileNo, DbType.String);
        p.Add("@ContactPhoneNo", dto.ContactPhoneNo, DbType.String);
        p.Add("@ContactEmailId", dto.ContactEmailId, DbType.String);
        p.Add("@SupplierRemarks", dto.SupplierRemarks, DbType.String);
        p.Add("@IsActive", dto.IsActive, DbType.Boolean);
        p.Add("@CreatedBy", createdByUserId, DbType.Int32);

        // The ExecuteAsync count, an int, is widened to the long this method returns.
        return await conn.ExecuteAsync("SaveInventorySupplierMaster", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<int> Delete(long supplierManagementId, bool onlyDisable)
    {
        await using var conn = _connectionFactory.Create();

        var p = new DynamicParameters();
        p.Add("@SupplierManagementId", supplierManagementId, DbType.Int64);
        // The caller's flag is passed to the procedure, which chooses between disabling and
        // deleting the record. The returned int is ExecuteAsync's count.
        p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);

        return await conn.ExecuteAsync("DeleteInventorySupplierMaster", p, commandType: CommandType.StoredProcedure);
    }

    public async Task<List<TransportTypeOption>> GetTransportTypes()
    {
        await using var conn = _connectionFactory.Create();
        // The typed overload takes no parameters and matches columns to TransportTypeOption
        // members by name.
        var rows = await conn.QueryAsync<TransportTypeOption>("GetInventoryTransportType", commandType: CommandType.StoredProcedure);
        return rows.ToList();
    }

    /// <summary>
    /// Each DTO member is read by column name through RowAccess. The one name that differs is
    /// ProductsList, which comes from "Products".
    /// </summary>
    private static InventorySupplierDTO Map(IDictionary<string, object?> d) => new()
    {
        SupplierManagementId = RowAccess.GetLong(d, "SupplierManagementId"),
        SupplierCode = RowAccess.GetString(d, "SupplierCode"),
        SupplierAlternativeCode = RowAccess.GetString(d, "SupplierAlternativeCode"),
        SupplierCompanyName = RowAccess.GetString(d, "SupplierCompanyName"),
        SupplierUserId = RowAccess.GetString(d, "SupplierUserId"),
        SupplierAddress = RowAccess.GetString(d, "SupplierAddress"),
        SupplierCity = RowAccess.GetString(d, "SupplierCity"),
        SupplierState = RowAccess.GetString(d, "SupplierState"),
        SupplierCountryCode = RowAccess.GetString(d, "SupplierCountryCode"),
        SupplierTelephone1 = RowAccess.GetString(d, "SupplierTelephone1"),
        SupplierTelephone2 = RowAccess.GetString(d, "SupplierTelephone2"),
        SupplierMobile = RowAccess.GetString(d, "SupplierMobile"),
        SupplierFax = RowAccess.GetString(d, "SupplierFax"),
        ContactNameTitle = RowAccess.GetString(d, "ContactNameTitle"),
        ContactName = RowAccess.GetString(d, "ContactName"),
        ContactDesignation = RowAccess.GetString(d, "ContactDesignation"),
        ContactMobileNo = RowAccess.GetString(d, "ContactMobileNo"),
        ContactPhoneNo = RowAccess.GetString(d, "ContactPhoneNo"),
        ContactEmailId = RowAccess.GetString(d, "ContactEmailId"),
        SupplierRemarks = RowAccess.GetString(d, "SupplierRemarks"),
        ProductsList = RowAccess.GetString(d, "Products"),
        IsActive = RowAccess.GetBool(d, "IsActive"),
    };
}
