/*
 * Outcome of a region save; ImageUrl is set only on success.
 */
namespace Admin.Services.Region;

public class SaveRegionResult
{
    public bool Success { get; set; }
    public string Message { get; set; }
    public string? ImageUrl { get; set; }
}
