/*
 * Reads, saves and removes package style rows through stored procedures via Dapper. Each method
 * opens its own connection from the injected factory and disposes it on return, so the factory is
 * the only shared state and calls may come in any order. Database errors are not caught here and
 * reach the caller.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using System.Data;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PackageMasters
{
    public class PackageStyleRepository : IPackageStyleRepository
    {
        private readonly IDbConnectionFactory _c;
        public PackageStyleRepository(IDbConnectionFactory conn) { _c = conn; }

        /// <summary>
        /// Both filter values go to the procedure unchanged, so the defaults of 0 and false mean
        /// whatever the procedure makes of them; returned columns are mapped to DTO properties by
        /// name.
        /// </summary>
        public async Task<List<StaticPackageStyleDTO>> GetStyles(long styleId = 0, bool onlyActive = false)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@StyleId", styleId, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await c.QueryAsync<StaticPackageStyleDTO>("GetStaticPackageStyles", p,
                    commandType: CommandType.StoredProcedure)).ToList();
        }

        public async Task<bool> SaveStyle(StaticPackageStyleDTO dto)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@StaticPackStyleId", dto.StaticPackageStyleId, DbType.Int64);
            p.Add("@StaticPackStyleCatId", dto.StaticPackageStyleCategoryId, DbType.Int32);
            p.Add("@StaticPackStyleName", dto.StaticPackageStyleName, DbType.String);
            p.Add("@StaticPackStyleNameAr", dto.StaticPackageStyleNameAr, DbType.String);
            p.Add("@ImageUrl", dto.ImageUrl, DbType.String);
            // Any count other than -1 counts as success, so a save that reports 0 affected rows
            // still returns true.
            return await c.ExecuteAsync("SaveStaticPackageStyles", p,
                   commandType: CommandType.StoredProcedure) != -1;
        }

        public async Task<bool> DeleteStyle(long styleId, bool onlyDisable)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@StaticPackageStyleId", styleId, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            // Here only a positive count is success, so an id that matches no row returns false
            // whatever onlyDisable is.
            return await c.ExecuteAsync("DeleteStaticPackageStyle", p,
                   commandType: CommandType.StoredProcedure) > 0;
        }
    }
}
