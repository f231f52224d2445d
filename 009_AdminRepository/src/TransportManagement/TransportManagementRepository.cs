/*
 * Reads and writes transport contracts through stored procedures. Each call opens a fresh
 * connection from the injected factory and disposes it when the call ends. GetList binds a filter
 * to GetTransportManagement and turns each untyped row into a DTO through Map, and GetById reuses
 * that path with only the id filter set. Save and Delete each make a single procedure call, and
 * GetTransportCompanies loads the active companies for selection lists. No state is shared between
 * calls beyond the factory, so the methods can be called in any order.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.TransportManagement;

public class TransportManagementRepository : ITransportManagementRepository
{
	private readonly IDbConnectionFactory _connectionFactory;

	public TransportManagementRepository(IDbConnectionFactory connectionFactory)
	{
		_connectionFactory = connectionFactory;
	}

	public async Task<List<TransportManagementDTO>> GetList(TransportManagementFilter f)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		p.Add("@TransportMasterId", f.TransportMasterId, DbType.Int64);
		// A null name is sent as an empty string so the procedure always receives a value, while
		// the other filter fields are sent as they stand.
		p.Add("@TransportContractName", f.ContractName ?? string.Empty, DbType.String);
		p.Add("@TransportTypeId", f.TransportTypeId, DbType.Int32);
		p.Add("@SupplierManagementId", f.InventorySupplierId, DbType.Int64);
		p.Add("@TransportCompany", f.TransportCompany ?? string.Empty, DbType.String);
		p.Add("@isOnlyActive", f.OnlyActive, DbType.Boolean);
		// The creator id is fixed at -1 here and is never taken from the filter.
		p.Add("@ContractCreatedUserId", -1, DbType.Int32);
		p.Add("@IATABranchId", f.IATABranchId, DbType.Int32);

		var rows = await conn.QueryAsync("GetTransportManagement", p, commandType: CommandType.StoredProcedure);
		// Dapper's untyped rows expose their columns as a dictionary, which Map then reads by
		// column name.
		return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
	}

	public async Task<TransportManagementDTO?> GetById(long id)
	{
		// Only TransportMasterId is set, so the other filters keep the filter type's own defaults.
		// The result is null when the procedure yields no row.
		var rows = await GetList(new TransportManagementFilter { TransportMasterId = id });
		return rows.FirstOrDefault();
	}

	public async Task<long> Save(TransportManagementDTO dto)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		p.Add("@TransportMasterId", dto.TransportMasterId, DbType.Int64);
		p.Add("@TransportTypeId", dto.TransportTypeId, DbType.Int32);
		p.Add("@SupplierManagementId", dto.InventorySupplierId, DbType.Int64);
		p.Add("@TransportCompany", dto.TransportCompany, DbType.String);
		p.Add("@TransportName", dto.TransportName, DbType.String);
		p.Add("@TransportDesc", dto.TransportDesc, DbType.String);
		p.Add("@TransportRemarks", dto.TransportRemarks, DbType.String);
		p.Add("@TransportNameAr", dto.TransportNameAr, DbType.String);
		p.Add("@TransportDescAr", dto.TransportDescAr, DbType.String);
		p.Add("@TransportRemarksAr", dto.TransportRemarksAr, DbType.String);
		p.Add("@TransportCurrency", dto.TransportCurrency, DbType.String);
		p.Add("@TransportFromDate", dto.TransportFromDate, DbType.DateTime);
		p.Add("@TransportToDate", dto.TransportToDate, DbType.DateTime);
		p.Add("@PackageTypeId", dto.PackageTypeId, DbType.String);
		p.Add("@TransportContractName", dto.TransportContractName, DbType.String);
		p.Add("@IsActive", dto.IsActive, DbType.Boolean);
		p.Add("@IsHighlight", dto.IsHighlight, DbType.Boolean);
		p.Add("@SalesChannel", dto.SalesChannel, DbType.String);
		p.Add("@IATABranchId", dto.IATABranchId, DbType.Int32);
		// The three creator fields are always sent as zero or empty and are not taken from the
		// DTO.
		p.Add("@ContractCreatedUserId", 0, DbType.Int32);
		p.Add("@ContractCreatedAgencyId", 0, DbType.Int32);
		p.Add("@ContractCreatedAgencyName", string.Empty, DbType.String);

		var result = await conn.ExecuteScalarAsync("SaveTransportManagementBasic", p, commandType: CommandType.StoredProcedure);
		// The result is the first column of the first row. No row gives 0, and any other value is
		// widened, so a returned int 42 becomes 42L.
		return result == null ? 0 : Convert.ToInt64(result);
	}

	public async Task<int> Delete(long id, bool onlyDisable)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		p.Add("@TransportMasterId", id, DbType.Int64);
		p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
		// onlyDisable reaches the procedure as @isOnlyDisable, and the method returns the
		// affected-row count that the provider reports.
		return await conn.ExecuteAsync("DeleteTransportManagement", p, commandType: CommandType.StoredProcedure);
	}

	public async Task<List<TransportCompanyOption>> GetTransportCompanies()
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		// Id 0 with active-only true matches the call TransportCompanyRepository.GetList(true)
		// makes, but here the rows are mapped onto TransportCompanyOption by column name.
		p.Add("@ITransportCompanyId", 0L, DbType.Int64);
		p.Add("@isOnlyActive", true, DbType.Boolean);
		var rows = await conn.QueryAsync<TransportCompanyOption>("GetITransportCompanyMaster", p, commandType: CommandType.StoredProcedure);
		return rows.ToList();
	}

	/// <summary>
	/// Several column names differ from their property names, such as SupplierManagementId into
	/// InventorySupplierId and TransportDescription into TransportDesc, so a column renamed in the
	/// procedure must be renamed here too.
	/// </summary>
	private static TransportManagementDTO Map(IDictionary<string, object> d) => new()
	{
		TransportMasterId = RowAccess.GetLong(d, "TransportMasterId"),
		TransportTypeId = RowAccess.GetInt(d, "TransportTypeId"),
		TransportContractName = RowAccess.GetString(d, "TransportContractName"),
		InventorySupplierId = RowAccess.GetLong(d, "SupplierManagementId"),
		InventorySupplierName = RowAccess.GetString(d, "SupplierCompanyName"),
		TransportCompany = RowAccess.GetString(d, "TransportCompany"),
		ITransportCompanyName = RowAccess.GetString(d, "ITransportCompanyName"),
		TransportFromDate = RowAccess.GetDateTimeOrMin(d, "TransportFromDate"),
		TransportToDate = RowAccess.GetDateTimeOrMin(d, "TransportToDate"),
		TransportCurrency = RowAccess.GetString(d, "TransportCurrency"),
		TransportName = RowAccess.GetString(d, "TransportName"),
		TransportNameAr = RowAccess.GetString(d, "TransportNameAr"),
		TransportDesc = RowAccess.GetString(d, "TransportDescription"),
		TransportDescAr = RowAccess.GetString(d, "TransportDescriptionAr"),
		TransportRemarks = RowAccess.GetString(d, "TransportRemark"),
		TransportRemarksAr = RowAccess.GetString(d, "TransportRemarkAr"),
		PackageTypeId = RowAccess.GetString(d, "PackageTypeId"),
		IsActive = RowAccess.GetBool(d, "IsActive"),
		IsHighlight = RowAccess.GetBool(d, "IsHighlight"),
		SalesChannel = RowAccess.GetString(d, "SalesChannel"),
		IATABranchId = RowAccess.GetInt(d, "IATABranchId")
	};
}
