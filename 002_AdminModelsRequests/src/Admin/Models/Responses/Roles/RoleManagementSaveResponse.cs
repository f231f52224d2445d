/*
 * Init-only response carrying a single integer count, Rows, reported after a save.
 */
namespace Admin.Models.Responses.Roles;

public sealed class RoleManagementSaveResponse
{
    public int Rows { get; init; }
}
