/*
 * Lists, reads, saves and deletes transport companies. Each call opens and disposes its own
 * connection from the injected factory, and rows are mapped onto TransportCompanyDTO by column
 * name. GetList and GetById share GetITransportCompanyMaster and differ only in the id and
 * active-only arguments they send.
 */
using System.Data;
using System.Data.Common;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.TransportCompany;

public class TransportCompanyRepository : ITransportCompanyRepository
{
	private readonly IDbConnectionFactory _connectionFactory;

	public TransportCompanyRepository(IDbConnectionFactory connectionFactory)
	{
		_connectionFactory = connectionFactory;
	}

	public async Task<List<TransportCompanyDTO>> GetList(bool onlyActive)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		// Id 0 is sent together with the caller's active-only flag, the same pair the contract
		// repository uses for its company list.
		p.Add("@ITransportCompanyId", 0L, DbType.Int64);
		p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
		var rows = await conn.QueryAsync<TransportCompanyDTO>("GetITransportCompanyMaster", p, commandType: CommandType.StoredProcedure);
		return rows.ToList();
	}

	public async Task<TransportCompanyDTO?> GetById(long id)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		p.Add("@ITransportCompanyId", id, DbType.Int64);
		// The active-only flag is false so that an inactive company can still be read by its id.
		// The result is null when no row comes back.
		p.Add("@isOnlyActive", false, DbType.Boolean);
		var rows = await conn.QueryAsync<TransportCompanyDTO>("GetITransportCompanyMaster", p, commandType: CommandType.StoredProcedure);
		return rows.FirstOrDefault();
	}

	public async Task<long> Save(TransportCompanyDTO dto)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		p.Add("@ITransportCompanyId", dto.ITransportCompanyId, DbType.Int64);
		p.Add("@ITransportCompanyName", dto.ITransportCompanyName, DbType.String);
		p.Add("@ITransportCompanyCode", dto.ITransportCompanyCode, DbType.String);
		p.Add("@IsActive", dto.IsActive, DbType.Boolean);
		// The returned value is the affected-row count from ExecuteAsync widened to long, not a
		// key read back from the procedure.
		return await conn.ExecuteAsync("SaveITransportCompanyMaster", p, commandType: CommandType.StoredProcedure);
	}

	public async Task<int> Delete(long id, bool onlyDisable)
	{
		using DbConnection conn = _connectionFactory.Create();
		var p = new DynamicParameters();
		p.Add("@ITransportCompanyId", id, DbType.Int64);
		p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
		// Returns the affected-row count, and onlyDisable reaches the procedure as @isOnlyDisable.
		return await conn.ExecuteAsync("DeleteITransporyCompanyMaster", p, commandType: CommandType.StoredProcedure);
	}
}
