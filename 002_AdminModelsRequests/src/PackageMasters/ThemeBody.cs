/*
 * Positional record holding a theme's id, name and Arabic name, compared by value.
 */
namespace Admin.Models.Requests.PackageMasters;

public record ThemeBody(long Id, string? Name, string? ArabicName);
