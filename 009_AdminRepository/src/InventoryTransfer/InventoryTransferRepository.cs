/*
 * Runs the transfer-contract stored procedures. Each public method opens its own connection from
 * the injected factory, builds a DynamicParameters set and runs one procedure. All reads go
 * through GetList, which turns the untyped rows into DTOs with Map. GetById is only GetList
 * filtered by id. Save and Duplicate turn the procedure's scalar result into a long, and Delete
 * returns the affected row count. Apart from the factory, no state is kept between calls.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.InventoryTransfer;

public class InventoryTransferRepository : IInventoryTransferRepository
{
    /// <summary>
    /// Each method creates its own connection from this factory and disposes it with using, so no
    /// connection is shared across calls.
    /// </summary>
    private readonly IDbConnectionFactory _factory;

    public InventoryTransferRepository(IDbConnectionFactory factory) => _factory = factory;

    public async Task<List<InventoryTransferDTO>> GetList(InventoryTransferFilter f)
    {
        using var conn = _factory.Create();
        var p = new DynamicParameters();
        p.Add("@ITransferMasterId", f.ITransferMasterId, DbType.Int64);
        p.Add("@TransferContractName", f.TransferContractName ?? string.Empty, DbType.String);
        p.Add("@TransferName", f.TransferName ?? string.Empty, DbType.String);
        p.Add("@SupplierId", f.SupplierId, DbType.Int64);
        p.Add("@isOnlyActive", f.OnlyActive, DbType.Boolean);
        p.Add("@ContractCreatedUserId", f.ContractCreatorUserId, DbType.Int32);
        p.Add("@IATABranchId", f.IATABranchId, DbType.Int32);
        p.Add("@CreatedAgencyId", 0, DbType.Int32);
        try
        {
            var rows = await conn.QueryAsync(
                "GetITransferBasic", p, commandType: CommandType.StoredProcedure);
            // QueryAsync with no type argument yields Dapper's dynamic rows, which can be cast to
            // a dictionary so Map can read columns by name.
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch { throw; }
    }

    /// <summary>
    /// Returns the first matching row, or null. A failed query throws from GetList and is not
    /// turned into null here.
    /// </summary>
    public async Task<InventoryTransferDTO?> GetById(long id)
        => (await GetList(new InventoryTransferFilter { ITransferMasterId = id })).FirstOrDefault();

    public async Task<long> Save(InventoryTransferDTO dto, int? userId, int? iataBranchId, int? agencyId, string? agencyName)
    {
        using var conn = _factory.Create();
        var p = new DynamicParameters();
        p.Add("@ITransferMasterId", dto.ITransferMasterId, DbType.Int64);
        p.Add("@TransferName", dto.TransferName, DbType.String);
        // Trailing commas are stripped from the list string, so "1,2," becomes "1,2" and "1,,"
        // becomes "1". A null value is sent as an empty string. OperationalDays below is handled
        // the same way.
        p.Add("@PackageTypeId", (dto.PackageTypeId ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@ProductTypeId", dto.ProductTypeId, DbType.Int32);
        p.Add("@SupplierId", dto.SupplierId, DbType.Int64);
        p.Add("@VehicleTypeId", dto.VehicleTypeId, DbType.Int32);
        p.Add("@TransfersFrom", dto.TransfersFrom, DbType.String);
        p.Add("@TransfersTo", dto.TransfersTo, DbType.String);
        p.Add("@IsTransferInFromTransport", dto.IsTransferInFromTransport, DbType.Boolean);
        p.Add("@PickupTimeBeforeDeparture", dto.PickupTimeBeforeDeparture, DbType.Int32);
        p.Add("@OperationalDays", (dto.OperationalDays ?? string.Empty).TrimEnd(','), DbType.String);
        p.Add("@Description", dto.Description, DbType.String);
        p.Add("@DescriptionAr", dto.DescriptionAr, DbType.String);
        p.Add("@PickUpInformation", dto.PickUpInformation, DbType.String);
        p.Add("@PickUpInformationAr", dto.PickUpInformationAr, DbType.String);
        p.Add("@VoucherRemarks", dto.VoucherRemarks, DbType.String);
        p.Add("@VoucherRemarksAr", dto.VoucherRemarksAr, DbType.String);
        p.Add("@TransferContractName", dto.TransferContractName, DbType.String);
        p.Add("@TransferCurrency", dto.TransferCurrency, DbType.String);
        p.Add("@ContractCreatedUserId", userId ?? 0, DbType.Int32);
        p.Add("@IATABranchId", iataBranchId ?? dto.IATABranchId, DbType.Int32);
        p.Add("@SalesFrom", dto.SalesFrom, DbType.DateTime);
        p.Add("@SalesTo", dto.SalesTo, DbType.DateTime);
        p.Add("@CreatedDate", DateTime.UtcNow, DbType.DateTime);
        p.Add("@ContractCreatedAgencyId", agencyId ?? 0, DbType.Int32);
        p.Add("@ContractCreatedAgencyName", agencyName ?? string.Empty, DbType.String);

        var result = await conn.ExecuteScalarAsync(
            "SaveITransferBasic", p, commandType: CommandType.StoredProcedure);
        // When the procedure returns no value, the result is 0. A numeric scalar such as decimal
        // 42 becomes 42L.
        return result == null ? 0 : Convert.ToInt64(result);
    }

    public async Task<int> Delete(long id, bool onlyDisable)
    {
        using var conn = _factory.Create();
        var p = new DynamicParameters();
        p.Add("@ITransferMasterId", id, DbType.Int64);
        p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
        return await conn.ExecuteAsync("DeleteITransferBasic", p, commandType: CommandType.StoredProcedure);
    }

    /// <summary>
    /// Only the source id is sent. The scalar result is converted as in Save, so 0 comes back when
    /// the procedure returns nothing.
    /// </summary>
    public async Task<long> Duplicate(long id)
    {
        using var conn = _factory.Create();
        var p = new DynamicParameters();
        p.Add("@ITransferMasterId", id, DbType.Int64);
        var result = await conn.ExecuteScalarAsync(
            "DuplicateITransferSave", p, commandType: CommandType.StoredProcedure);
        return result == null ? 0 : Convert.ToInt64(result);
    }

    /// <summary>
    /// Builds a DTO from one row by column name, using the RowAccess getters for each type.
    /// </summary>
    private static InventoryTransferDTO Map(IDictionary<string, object?> d)
    {
        var full = RowAccess.GetString(d, "TransferContractName");
        string? prefix = null, name = full;
        // The first character becomes the prefix and the rest becomes the name, so "TAirport"
        // gives "T" and "Airport", and "T" alone gives "T" and "". A null or empty value leaves
        // the prefix null and the name as it was read.
        if (full is { Length: > 0 }) { prefix = full[..1]; name = full[1..]; }
        // SupplierName falls back to the SupplierCompanyName column when SupplierName is null.
        return new InventoryTransferDTO
        {
            ITransferMasterId = RowAccess.GetLong(d, "ITransferMasterId"),
            IATABranchId = RowAccess.GetInt(d, "IATABranchId"),
            TransferContractPrefix = prefix,
            TransferContractName = name,
            TransferName = RowAccess.GetString(d, "TransferName"),
            TransferCurrency = RowAccess.GetString(d, "TransferCurrency"),
            SupplierId = RowAccess.GetLong(d, "SupplierId"),
            SupplierName = RowAccess.GetString(d, "SupplierName") ?? RowAccess.GetString(d, "SupplierCompanyName"),
            ProductTypeId = RowAccess.GetInt(d, "ProductTypeId"),
            VehicleTypeId = RowAccess.GetInt(d, "VehicleTypeId"),
            PackageTypeId = RowAccess.GetString(d, "PackageTypeId"),
            OperationalDays = RowAccess.GetString(d, "OperationalDays"),
            TransfersFrom = RowAccess.GetString(d, "TransfersFrom"),
            TransfersTo = RowAccess.GetString(d, "TransfersTo"),
            IsTransferInFromTransport = RowAccess.GetBool(d, "IsTransferInFromTransport"),
            PickupTimeBeforeDeparture = RowAccess.GetInt(d, "PickupTimeBeforeDeparture"),
            Description = RowAccess.GetString(d, "Description"),
            DescriptionAr = RowAccess.GetString(d, "DescriptionAr"),
            PickUpInformation = RowAccess.GetString(d, "PickUpInformation"),
            PickUpInformationAr = RowAccess.GetString(d, "PickUpInformationAr"),
            VoucherRemarks = RowAccess.GetString(d, "VoucherRemarks"),
            VoucherRemarksAr = RowAccess.GetString(d, "VoucherRemarksAr"),
            SalesFrom = RowAccess.GetDateTime(d, "SalesFrom"),
            SalesTo = RowAccess.GetDateTime(d, "SalesTo"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };
    }
}
