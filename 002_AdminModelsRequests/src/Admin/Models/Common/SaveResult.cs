/*
 * The id that a save action returns to the client, in an int form and a long form.
 */
namespace Admin.Models.Common;

public sealed class SaveResult
{
    public int Id { get; init; }
}

public sealed class SaveResultLong
{
    public long Id { get; init; }
}
