/*
 * Pairs an id with a name, in a generic-id form and a plain int-id form.
 */
namespace Admin.Models.Common;

public sealed class LookupOption<TId>
{
    public TId Id { get; init; } = default!;
    public string Name { get; init; } = default!;
}

public sealed class LookupOption
{
    public int Id { get; init; }
    public string Name { get; init; } = default!;
}
