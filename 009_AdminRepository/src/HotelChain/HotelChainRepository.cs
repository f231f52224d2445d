/*
 * Reads, saves and deletes hotel chain records by calling stored procedures over a connection from
 * the injected factory, using one short-lived connection per call. GetList and GetById share one
 * procedure and differ only in the id and active-only flag they pass. Exceptions are not caught
 * here and reach the caller.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.HotelChain
{
    public class HotelChainRepository : IHotelChainRepository
    {
        private readonly IDbConnectionFactory _cf;
        public HotelChainRepository(IDbConnectionFactory cf) { _cf = cf; }

        public async Task<List<HotelChainDTO>> GetList(bool onlyActive)
        {
            // The using declaration keeps the connection open until the method returns, which is
            // after the awaited query has finished.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // GetList sends 0 in place of a specific id, the same parameter that GetById fills
            // with a real one.
            p.Add("@HotelChainMasterId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<HotelChainDTO>("GetHotelChainMasterDetails", p, commandType: CommandType.StoredProcedure)).ToList();
        }
        public async Task<HotelChainDTO> GetById(long id)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // Active-only filtering is switched off so that a disabled chain can still be fetched;
            // if no row matches, FirstOrDefault yields null.
            p.Add("@HotelChainMasterId", id, DbType.Int64); p.Add("@isOnlyActive", false, DbType.Boolean);
            return (await conn.QueryAsync<HotelChainDTO>("GetHotelChainMasterDetails", p, commandType: CommandType.StoredProcedure)).FirstOrDefault();
        }
        public async Task<long> Save(HotelChainDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@HotelChainMasterId", dto.HotelChainMasterId, DbType.Int64);
            p.Add("@HotelChainName", dto.HotelChainName, DbType.String);
            p.Add("@HotelChainNameAr", dto.HotelChainNameAr, DbType.String);
            p.Add("@HotelChainCode", dto.HotelChainCode, DbType.String);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            // The result is the count ExecuteAsync reports for the procedure, widened to long, not
            // a value read back from the saved row.
            return await conn.ExecuteAsync("SaveHotelChainMaster", p, commandType: CommandType.StoredProcedure);
        }
        public async Task<int> Delete(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@HotelChainMasterId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteHotelChainMaster", p, commandType: CommandType.StoredProcedure);
        }
    }
}
