/*
 * Assigns a list of permission ids to a role; a RoleId below 1 fails validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.Roles;

public sealed class PermissionAssignmentRequest
{
    [Range(1, int.MaxValue, ErrorMessage = "Role is required")]
    public int RoleId { get; set; }

    public List<int>? Permissions { get; set; }
}
