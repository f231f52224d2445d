/*
 * Init-only response carrying one boolean, Unique, as the answer to a name check.
 */
namespace Admin.Models.Responses.Roles;

public sealed class NameAvailableResponse
{
    public bool Unique { get; init; }
}
