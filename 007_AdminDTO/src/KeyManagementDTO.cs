/*
 * One key/value pair of the Key Management XML store.
 */
namespace Admin.DTO;

public class KeyValueItemDTO
{
    public string Key { get; set; } = string.Empty;
    public string? Value { get; set; }
}
