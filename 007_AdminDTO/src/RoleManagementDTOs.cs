/*
 * Describes a staff role with its comma-separated permission and accessible-role ids (and the
 * parsed permission ids), the save request the role form sends, a row of the role permission
 * tree, and an editable permission entry with its save request and result.
 */
namespace Admin.DTO
{
    public class RoleDetailsDTO
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? Permissions { get; set; }
        public int CustomerTypeId { get; set; }
        public string? AccessibleRoles { get; set; }
        public List<int> PermissionIds { get; set; } = new();
    }

    public class SaveRoleRequest
    {
        public int Id { get; set; }
        public string? Mode { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public int CustomerTypeId { get; set; }
        public string? AccessibleRoles { get; set; }
        public string? PermissionList { get; set; }
    }

    public class PermissionItemDTO
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public int? ParentId { get; set; }
    }

    public class PermissionAdminDTO
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public string? Alias { get; set; }
        public string? Description { get; set; }
        public int? ParentId { get; set; }
        public bool IsActive { get; set; }
    }

    public class PermissionAdminSaveRequest : PermissionAdminDTO { }

    public class PermissionAdminSaveResult
    {
        public bool Success { get; set; }
        public int Id { get; set; }
        public string? Message { get; set; }
    }
}
