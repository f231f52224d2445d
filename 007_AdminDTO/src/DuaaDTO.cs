/*
 * Carries Duaa entries with an int Ranking as a listed item, a save request whose text starts
 * empty, and a result with a success flag, id and message.
 */
namespace Admin.DTO;

public class DuaaDTO
{
    public long Id { get; set; }
    public string DuaaText { get; set; }
    public int Ranking { get; set; }
}

public class DuaaSaveRequest
{
    public long Id { get; set; }
    public string DuaaText { get; set; } = string.Empty;
    public int Ranking { get; set; }
}

public class DuaaSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}
