/*
 * Reads and writes role records through stored procedures, opening a new connection from the
 * injected factory for every call and disposing it when the method ends. Every query that returns
 * roles runs the comma-separated Permissions text of each row through ParsePermissionIds, so
 * callers receive PermissionIds already filled in. GetRoleById and RoleNameExists reuse
 * GetAllRoles rather than querying on their own. No state is shared between calls apart from the
 * factory.
 */
using Admin.Repository.Connection;
using Admin.DTO;
using Dapper;
using System.Data;

namespace Admin.Repository.Role
{
    public class RoleRepository : IRoleRepository
    {
        private readonly IDbConnectionFactory _connectionFactory;
        public RoleRepository(IDbConnectionFactory connectionFactory)
        {
            this._connectionFactory = connectionFactory;
        }
        public async Task<List<RoleDetailsDTO>> GetAllRoles(int? id = null)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            var items = (await conn.QueryAsync<RoleDetailsDTO>(
                "uspGetGalvazoRole",
                p,
                commandType: CommandType.StoredProcedure)).ToList();
            // The rows are materialized with ToList before this loop, so PermissionIds is set on
            // the same objects that are returned. A null or blank Permissions value gives an empty
            // list, never null.
            foreach (var r in items) r.PermissionIds = ParsePermissionIds(r.Permissions);
            return items;
        }

        public async Task<RoleDetailsDTO> GetRoleById(int id)
        {
            var all = await GetAllRoles(id);
            // Returns null when the procedure yields no row for the id, and returns only the first
            // row if it yields several.
            return all.FirstOrDefault();
        }

        public async Task<int> SaveRole(RoleDetailsDTO role)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Name", role.Name, DbType.String);
            p.Add("@Description", role.Description, DbType.String);
            // Null Permissions and AccessibleRoles are stored as empty strings, but a null
            // Description is passed through as null.
            p.Add("@Permissions", role.Permissions ?? string.Empty, DbType.String);
            p.Add("@CustomerTypeId", role.CustomerTypeId, DbType.Int32);
            p.Add("@AccessibleRoles", role.AccessibleRoles ?? string.Empty, DbType.String);
            // @Id is an output parameter, so its value can only be read with Get after
            // ExecuteAsync has finished. That value is the result of the method.
            p.Add("@Id", 0, DbType.Int32, ParameterDirection.Output);
            await conn.ExecuteAsync("uspInsertGalvazoRole", p, commandType: CommandType.StoredProcedure);
            return p.Get<int>("@Id");
        }

        public async Task<int> UpdateRole(RoleDetailsDTO role)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", role.Id, DbType.Int32);
            p.Add("@Name", role.Name, DbType.String);
            p.Add("@Description", role.Description, DbType.String);
            p.Add("@Permissions", role.Permissions ?? string.Empty, DbType.String);
            p.Add("@CustomerTypeId", role.CustomerTypeId, DbType.Int32);
            p.Add("@AccessibleRoles", role.AccessibleRoles ?? string.Empty, DbType.String);
            // The result is the count that ExecuteAsync reports for the procedure, not the role
            // id.
            return await conn.ExecuteAsync("uspUpdateGalvazoRole", p, commandType: CommandType.StoredProcedure);
        }

        public async Task<int> DeleteRole(int id)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            return await conn.ExecuteAsync("uspDeleteGalvazoRole", p, commandType: CommandType.StoredProcedure);
        }

        public async Task<List<PermissionItemDTO>> GetAllPermissions(int? id = null, int? parentId = null)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", id, DbType.Int32);
            p.Add("@ParentId", parentId, DbType.Int32);
            var items = await conn.QueryAsync<PermissionItemDTO>(
                "uspGetGalvazoPermission_new", p, commandType: CommandType.StoredProcedure);
            return items.ToList();
        }

        public async Task<List<RoleDetailsDTO>> GetGalvazoAccessibleRolesByCustomerTypeId(int? customerTypeId)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@CustomerTypeId", customerTypeId, DbType.Int32);
            var items = (await conn.QueryAsync<RoleDetailsDTO>(
                "uspGetGalvazoAccessibleRoles", p, commandType: CommandType.StoredProcedure)).ToList();
            // Uses the same parsing as GetAllRoles, so accessible roles also come back with
            // PermissionIds filled in.
            foreach (var r in items) r.PermissionIds = ParsePermissionIds(r.Permissions);
            return items;
        }

        public async Task<List<RoleDetailsDTO>> GetGalvazoRolesByAgencyType(int? agencyType)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@AgencyType", agencyType, DbType.Int32);
            var items = (await conn.QueryAsync<RoleDetailsDTO>(
                "uspGetGalvazoRoleByAgency", p, commandType: CommandType.StoredProcedure)).ToList();
            foreach (var r in items) r.PermissionIds = ParsePermissionIds(r.Permissions);
            return items;
        }

        public async Task<int> UpdatePermissions(int roleId, string permissions)
        {
            using var conn = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@Id", roleId, DbType.Int32);
            p.Add("@Permissions", permissions ?? string.Empty, DbType.String);
            return await conn.ExecuteAsync("uspUpdatePermission", p, commandType: CommandType.StoredProcedure);
        }

        public async Task<bool> RoleNameExists(string name, int? excludeId = null)
        {
            // Loads every role and compares them in memory, so the cost grows with the size of the
            // role table. Names match case-insensitively, and excludeId lets an update skip the
            // role being edited. For example, checking role 7's own name with excludeId 7 yields
            // false.
            var all = await GetAllRoles();
            return all.Any(r =>
                string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)
                && (excludeId == null || r.Id != excludeId.Value));
        }

        /// Parses "1004, 1015" into a list of ints. Non-numeric entries are skipped.
        private static List<int> ParsePermissionIds(string? permissions)
        {
            // Each entry is trimmed, and only values above zero are kept, so "1004, x, 0, -3,
            // 1015" becomes [1004, 1015]. The original order and any duplicates are kept.
            if (string.IsNullOrWhiteSpace(permissions)) return new List<int>();
            return permissions
                .Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(s => int.TryParse(s.Trim(), out var n) ? n : 0)
                .Where(n => n > 0)
                .ToList();
        }
    }
}
