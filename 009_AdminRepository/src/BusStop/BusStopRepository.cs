/*
 * Mirrors the hotel chain repository for bus stops. The list and single fetch both go through
 * GetBusStopMaster, while save and delete each use their own stored procedure, and every call
 * opens and disposes its own connection from the factory. Nothing is caught, so database errors
 * propagate to the caller.
 */
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using System.Data;

namespace Admin.Repository.BusStop
{
    public class BusStopRepository : IBusStopRepository
    {
        private readonly IDbConnectionFactory _connectionFactory;
        public BusStopRepository(IDbConnectionFactory connectionFactory) { _connectionFactory = connectionFactory; }

        public async Task<List<BusStopDTO>> GetList(bool onlyActive)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            // Sent as 0 so the list reuses the same procedure that GetById calls with a real id.
            p.Add("@BusStopId", 0L, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await conn.QueryAsync<BusStopDTO>("GetBusStopMaster", p, commandType: CommandType.StoredProcedure)).ToList();
        }
        public async Task<BusStopDTO> GetById(long id)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            // Passing false for the active-only flag lets GetById return inactive stops too; an
            // empty result gives null.
            p.Add("@BusStopId", id, DbType.Int64); p.Add("@isOnlyActive", false, DbType.Boolean);
            return (await conn.QueryAsync<BusStopDTO>("GetBusStopMaster", p, commandType: CommandType.StoredProcedure)).FirstOrDefault();
        }
        public async Task<long> Save(BusStopDTO dto)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@BusStopId", dto.BusStopId, DbType.Int64);
            p.Add("@BusStopCountryCode", dto.BusStopCountryCode, DbType.String);
            p.Add("@BusStopCity", dto.BusStopCity, DbType.String);
            p.Add("@BusStopName", dto.BusStopName, DbType.String);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            p.Add("@BusStopNameAr", dto.BusStopNameAr, DbType.String);
            // Returns what ExecuteAsync reports for the procedure, widened to long, rather than
            // any id of the saved stop.
            return await conn.ExecuteAsync("SaveBusStopMaster", p, commandType: CommandType.StoredProcedure);
        }
        public async Task<int> Delete(long id, bool onlyDisable)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@BusStopId", id, DbType.Int64);
            // onlyDisable is passed through unchanged, so the choice between disabling and
            // deleting is made inside DeleteBusStopMaster.
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteBusStopMaster", p, commandType: CommandType.StoredProcedure);
        }
    }
}
