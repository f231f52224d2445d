/*
 * Lists, saves and removes package themes through stored procedures, opening and disposing one
 * connection per call from the injected factory; exceptions from the database are left to the
 * caller.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using System.Data;

namespace Admin.Repository.PackageMasters
{
    public class PackageThemeRepository : IPackageThemeRepository
    {
        private readonly IDbConnectionFactory _c;
        public PackageThemeRepository(IDbConnectionFactory conn) { _c = conn; }

        public async Task<List<StaticPackageThemeDTO>> GetThemes(long themeId = 0, bool onlyActive = false)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@StaticPackageThemeId", themeId, DbType.Int64);
            p.Add("@isOnlyActive", onlyActive, DbType.Boolean);
            return (await c.QueryAsync<StaticPackageThemeDTO>("GetStaticPackageThemes", p,
                    commandType: CommandType.StoredProcedure)).ToList();
        }

        public async Task<bool> SaveTheme(StaticPackageThemeDTO dto)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@ThemeId", dto.StaticPackageThemeId, DbType.Int64);
            p.Add("@ThemeName", dto.StaticPackThemeName, DbType.String);
            p.Add("@ThemeArabicName", dto.StaticPackThemeArabicName, DbType.String);
            // Success is any count other than -1, so a call that affects 0 rows still returns
            // true.
            return await c.ExecuteAsync("SaveStaticPackageThemes", p,
                   commandType: CommandType.StoredProcedure) != -1;
        }

        public async Task<bool> DeleteTheme(long themeId, bool onlyDisable)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@StaticPackageThemeId", themeId, DbType.Int64);
            p.Add("@isOnlyDisable", onlyDisable, DbType.Boolean);
            // Only a positive row count is success, so deleting or disabling an id that matches
            // nothing returns false.
            return await c.ExecuteAsync("DeleteStaticPackageTheme", p,
                   commandType: CommandType.StoredProcedure) > 0;
        }
    }
}
