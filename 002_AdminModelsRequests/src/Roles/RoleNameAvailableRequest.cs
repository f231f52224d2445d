/*
 * Asks whether a role name is free; Id is nullable and may be omitted.
 */
namespace Admin.Models.Requests.Roles;

public sealed class RoleNameAvailableRequest
{
    public string? Name { get; set; }
    public int? Id { get; set; }
}
