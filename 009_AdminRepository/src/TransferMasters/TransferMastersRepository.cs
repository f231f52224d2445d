/*
 * Reads and writes five kinds of transfer reference records (cities, vehicles, vehicle types,
 * service types, product types) by calling one stored procedure per operation through Dapper.
 * Every method opens its own connection from the injected factory and disposes it when the method
 * ends, so no connection or transaction is shared between calls. Reads of every kind except
 * vehicles come back as dynamic Dapper rows and go through the private Map methods, which accept
 * either of two column names for the identifier. Saves turn the procedure's scalar result into a
 * long. Deletes pass a flag choosing between disabling and removing the record, and return the
 * affected-row count.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.TransferMasters
{
    public class TransferMastersRepository : ITransferMastersRepository
    {
        /// <summary>
        /// Holds no state besides this factory, so one instance can serve concurrent calls, each
        /// getting its own connection.
        /// </summary>
        private readonly IDbConnectionFactory _cf;
        public TransferMastersRepository(IDbConnectionFactory cf) { _cf = cf; }

        /// <summary>
        /// The identifier parameter is always 0 here, so callers can filter only by active flag,
        /// country code, city code and name, never by a single id.
        /// </summary>
        public async Task<List<TransfersCityMasterDTO>> GetCities(bool onlyActive,
            string? countryCode = null, string? cityCode = null, string? cityName = null)
        {
            // The connection is created before the try block, so a failure in the factory
            // propagates to the caller instead of turning into an empty list.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", 0, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            // Null filters are sent as empty strings, so the procedure receives the same value
            // whether a caller passes null or "".
            p.Add("@CountryCode", countryCode ?? string.Empty, DbType.String);
            p.Add("@CityCode", cityCode ?? string.Empty, DbType.String);
            p.Add("@CityName", cityName ?? string.Empty, DbType.String);
            try
            {
                var rows = await conn.QueryAsync("GetTransfersCityMaster", p,
                    commandType: CommandType.StoredProcedure);
                // Non-generic QueryAsync yields DapperRow objects, which implement
                // IDictionary<string, object>. That lets MapCity read columns by name and pick
                // whichever identifier column the procedure returned.
                return rows.Cast<IDictionary<string, object>>().Select(MapCity).ToList();
            }
            catch { return new(); }
        }

        /// <summary>
        /// Has no try block, unlike the reads, so database errors reach the caller.
        /// </summary>
        public async Task<long> SaveCity(TransfersCityMasterDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", dto.Id, DbType.Int64);
            p.Add("@CountryCode", dto.CountryCode, DbType.String);
            p.Add("@CityCode", dto.CityCode, DbType.String);
            p.Add("@CityName", dto.CityName, DbType.String);
            p.Add("@Ranking", dto.Ranking, DbType.Int32);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            var id = await conn.ExecuteScalarAsync("SaveTransfersCityMaster", p,
                commandType: CommandType.StoredProcedure);
            // A null scalar, meaning the procedure produced no result row, becomes 0.
            // Convert.ToInt64 accepts any numeric scalar type, so a decimal 42 comes back as 42L.
            return id == null ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// onlyDisable goes straight to the procedure. Which action each flag value takes is
        /// decided there, not in this code.
        /// </summary>
        public async Task<int> DeleteCity(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ID", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            // Returns the row count Dapper reports for the procedure call. Exceptions are not
            // caught.
            return await conn.ExecuteAsync("DeleteTransfersCityMaster", p, commandType: CommandType.StoredProcedure);
        }

        // ---------- Vehicles ----------
        public async Task<List<TransfersVehicleMasterDTO>> GetVehicles(bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransferVehicleMasterId", 0, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                // Unlike the other reads, vehicles use generic QueryAsync, so columns map to
                // TransfersVehicleMasterDTO properties by matching name. Any column with no
                // matching property is dropped, and there is no fallback identifier column.
                var rows = await conn.QueryAsync<TransfersVehicleMasterDTO>("GetITransfersVehicleMaster", p,
                    commandType: CommandType.StoredProcedure);
                return rows.ToList();
            }
            catch { return new(); }
        }

        /// <summary>
        /// SmallBag and LargeBag are sent as strings while PaxNumber, ProductType and VehicleType
        /// go as Int32. The values are passed as the DTO holds them, with no validation here.
        /// </summary>
        public async Task<long> SaveVehicle(TransfersVehicleMasterDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransferVehicleMasterId", dto.TransferVehicleMasterId, DbType.Int64);
            p.Add("@TransferVehicleName", dto.TransferVehicleName, DbType.String);
            p.Add("@TransferVehicleNameAr", dto.TransferVehicleNameAr, DbType.String);
            p.Add("@Make", dto.Make, DbType.String);
            p.Add("@PaxNumber", dto.PaxNumber, DbType.Int32);
            p.Add("@ProductType", dto.ProductType, DbType.Int32);
            p.Add("@VehicleType", dto.VehicleType, DbType.Int32);
            p.Add("@SmallBag", dto.SmallBag, DbType.String);
            p.Add("@LargeBag", dto.LargeBag, DbType.String);
            var id = await conn.ExecuteScalarAsync("SaveITransfersVehicleMaster", p,
                commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }

        /// <summary>
        /// Uses the same parameter name as SaveVehicle for the identifier, with the disable flag
        /// added.
        /// </summary>
        public async Task<int> DeleteVehicle(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@TransferVehicleMasterId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransfersVehicleMaster", p, commandType: CommandType.StoredProcedure);
        }

        // ---------- Lookups ----------
        public async Task<List<TransfersVehicleTypeMasterDTO>> GetVehicleTypes(bool onlyActive)
        {
            // Follows the GetCities pattern: the identifier is fixed at 0, and only query failures
            // after the connection is created are swallowed.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VehicleTypeId", 0, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                var rows = await conn.QueryAsync("GetITransfersVehicleType", p,
                    commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(MapVehicleType).ToList();
            }
            catch { return new(); }
        }
        public async Task<long> SaveVehicleType(TransfersVehicleTypeMasterDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VehicleTypeId", dto.VehicleTypeMasterId, DbType.Int64);
            p.Add("@VehicleTypeName", dto.VehicleTypeName, DbType.String);
            p.Add("@VehicleTypeNameAr", dto.VehicleTypeNameAr, DbType.String);
            var id = await conn.ExecuteScalarAsync("SaveITransfersVehicleType", p, commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }
        public async Task<int> DeleteVehicleType(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@VehicleTypeId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransfersVehicleType", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Rows go through MapServiceType. An exception from the query or from mapping any row
        /// yields an empty list rather than a partial one.
        /// </summary>
        public async Task<List<TransfersServiceTypeMasterDTO>> GetServiceTypes(bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ServiceTypeId", 0, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                var rows = await conn.QueryAsync("GetITransfersServiceType", p,
                    commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(MapServiceType).ToList();
            }
            catch { return new(); }
        }
        public async Task<long> SaveServiceType(TransfersServiceTypeMasterDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ServiceTypeId", dto.IServiceTypeId, DbType.Int64);
            p.Add("@ServiceTypeName", dto.IServiceTypeName, DbType.String);
            var id = await conn.ExecuteScalarAsync("SaveITransfersServiceType", p, commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }
        public async Task<int> DeleteServiceType(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ServiceTypeId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransfersServiceType", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Same structure as GetServiceTypes, with product-type parameter names and mapping.
        /// </summary>
        public async Task<List<TransfersProductTypeMasterDTO>> GetProductTypes(bool onlyActive)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ProductTypeId", 0, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            try
            {
                var rows = await conn.QueryAsync("GetITransfersProductType", p,
                    commandType: CommandType.StoredProcedure);
                return rows.Cast<IDictionary<string, object>>().Select(MapProductType).ToList();
            }
            catch { return new(); }
        }
        /// <summary>
        /// Mirrors SaveServiceType. A null scalar again yields 0.
        /// </summary>
        public async Task<long> SaveProductType(TransfersProductTypeMasterDTO dto)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ProductTypeId", dto.IProductTypeId, DbType.Int64);
            p.Add("@ProductTypeName", dto.IProductTypeName, DbType.String);
            var id = await conn.ExecuteScalarAsync("SaveITransfersProductType", p, commandType: CommandType.StoredProcedure);
            return id == null ? 0 : Convert.ToInt64(id);
        }
        public async Task<int> DeleteProductType(long id, bool onlyDisable)
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@ProductTypeId", id, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            return await conn.ExecuteAsync("DeleteITransfersProductType", p, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// The identifier uses the ID column unless that lookup gives 0, and then falls back to
        /// TransferCityId. A row with ID 0 and TransferCityId 42 maps to Id 42. If both lookups
        /// give 0, Id stays 0.
        /// </summary>
        private static TransfersCityMasterDTO MapCity(IDictionary<string, object> d) => new()
        {
            Id = RowAccess.GetLong(d, "ID") != 0 ? RowAccess.GetLong(d, "ID") : RowAccess.GetLong(d, "TransferCityId"),
            CountryCode = RowAccess.GetString(d, "CountryCode"),
            CountryName = RowAccess.GetString(d, "CountryName"),
            CityCode = RowAccess.GetString(d, "CityCode"),
            CityName = RowAccess.GetString(d, "CityName"),
            Ranking = RowAccess.GetInt(d, "Ranking"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        /// <summary>
        /// Same fallback rule as MapCity: a VehicleTypeMasterId of 0 makes the mapper read
        /// VehicleTypeId instead. VehicleTypeNameAr has no alternate column.
        /// </summary>
        private static TransfersVehicleTypeMasterDTO MapVehicleType(IDictionary<string, object> d) => new()
        {
            VehicleTypeMasterId = RowAccess.GetLong(d, "VehicleTypeMasterId") != 0 ? RowAccess.GetLong(d, "VehicleTypeMasterId") : RowAccess.GetLong(d, "VehicleTypeId"),
            VehicleTypeName = RowAccess.GetString(d, "VehicleTypeName"),
            VehicleTypeNameAr = RowAccess.GetString(d, "VehicleTypeNameAr"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        /// <summary>
        /// The identifier falls back on 0, while the name falls back only when the ServiceTypeName
        /// lookup gives null. An empty-string name is kept and IServiceTypeName is not consulted.
        /// </summary>
        private static TransfersServiceTypeMasterDTO MapServiceType(IDictionary<string, object> d) => new()
        {
            IServiceTypeId = RowAccess.GetLong(d, "ServiceTypeId") != 0 ? RowAccess.GetLong(d, "ServiceTypeId") : RowAccess.GetLong(d, "IServiceTypeId"),
            IServiceTypeName = RowAccess.GetString(d, "ServiceTypeName") ?? RowAccess.GetString(d, "IServiceTypeName"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };

        /// <summary>
        /// Applies the same two fallback rules as MapServiceType to the ProductTypeId and
        /// ProductTypeName columns.
        /// </summary>
        private static TransfersProductTypeMasterDTO MapProductType(IDictionary<string, object> d) => new()
        {
            IProductTypeId = RowAccess.GetLong(d, "ProductTypeId") != 0 ? RowAccess.GetLong(d, "ProductTypeId") : RowAccess.GetLong(d, "IProductTypeId"),
            IProductTypeName = RowAccess.GetString(d, "ProductTypeName") ?? RowAccess.GetString(d, "IProductTypeName"),
            IsActive = RowAccess.GetBool(d, "IsActive")
        };
    }
}
