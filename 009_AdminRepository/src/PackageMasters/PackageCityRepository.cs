/*
 * Lists package cities and adds, updates or toggles them through stored procedures. The write
 * calls read a scalar back instead of a row count, and each call uses its own disposed connection.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using System.Data;

namespace Admin.Repository.PackageMasters
{
    public class PackageCityRepository : IPackageCityRepository
    {
        private readonly IDbConnectionFactory _c;
        public PackageCityRepository(IDbConnectionFactory conn) { _c = conn; }

        public async Task<List<PackageCityDTO>> GetCities(bool isB2b)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@isB2b", isB2b, DbType.Boolean);
            return (await c.QueryAsync<PackageCityDTO>("GetPackgeCities", p,
                    commandType: CommandType.StoredProcedure)).ToList();
        }

        public async Task<long> InsertOrUpdate(string cityName, string imageUrl, int cityId, string cityNameArabic, int iataBranchId)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@CityName", cityName, DbType.String);
            p.Add("@ImageUrl", imageUrl, DbType.String);
            p.Add("@CityId", cityId, DbType.Int32);
            p.Add("@CityNameArabic", cityNameArabic, DbType.String);
            p.Add("@IataBranchID", iataBranchId, DbType.Int32);
            // The first column of the first selected row is widened to long. When no value comes
            // back the result is 0, so callers cannot tell that case apart from a real 0.
            object? res = await c.ExecuteScalarAsync("AddCityPackge", p, commandType: CommandType.StoredProcedure);
            return res == null ? 0L : Convert.ToInt64(res);
        }

        public async Task<int> DisableCity(int cityId, bool isActive)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@CityID", cityId, DbType.Int32);
            // isActive is passed through as given rather than fixed to false, and the returned
            // scalar is converted to int, with a null result giving 0.
            p.Add("@IsActive", isActive, DbType.Boolean);
            object? res = await c.ExecuteScalarAsync("DisablePackageCity", p, commandType: CommandType.StoredProcedure);
            return res == null ? 0 : Convert.ToInt32(res);
        }
    }
}
