/*
 * Lists and saves package categories through stored procedures, using one disposed connection per
 * call; there is no delete here, and activity is set through the IsActive value sent on save.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using System.Data;

namespace Admin.Repository.PackageMasters
{
    public class PackageCategoryRepository : IPackageCategoryRepository
    {
        private readonly IDbConnectionFactory _c;
        public PackageCategoryRepository(IDbConnectionFactory conn) { _c = conn; }

        public async Task<List<CategoryNameDTO>> GetCategories(long categoryId = 0)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            // The default id of 0 is passed to the procedure unchanged, and the procedure decides
            // what 0 returns.
            p.Add("@CategoryNameID", categoryId, DbType.Int64);
            return (await c.QueryAsync<CategoryNameDTO>("GetCategoryNames", p,
                    commandType: CommandType.StoredProcedure)).ToList();
        }

        public async Task<bool> SaveCategory(CategoryNameDTO dto)
        {
            using var c = _c.Create();
            var p = new DynamicParameters();
            p.Add("@name", dto.Name, DbType.String);
            p.Add("@IsActive", dto.IsActive, DbType.Boolean);
            p.Add("@imageUrl", dto.ImageUrl, DbType.String);
            p.Add("@CategoryID", dto.CategoryID, DbType.Int32);
            p.Add("@ArabicName", dto.ArabicName, DbType.String);
            p.Add("@IataBranchID", dto.IataBranchID, DbType.Int32);
            // Any count other than -1 is success, so a call that affects no rows still returns
            // true.
            return await c.ExecuteAsync("InsertCategoryName", p,
                   commandType: CommandType.StoredProcedure) != -1;
        }
    }
}
