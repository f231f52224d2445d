/*
 * Supplies the company list for the add-user form, which starts empty, and a role option that
 * pairs a RoleId with its name.
 */
namespace Admin.DTO
{
    public class UserAddLookupsDTO
    {
        public List<Admin.DTO.CompanyDTO> Companies { get; set; } = new();
    }

    public class UserRoleOptionDTO
    {
        public int RoleId { get; set; }
        public string? Name { get; set; }
    }
}
