/*
 * Init-only response holding the optional ImageUrl returned from a logo upload.
 */
namespace Admin.Models.Responses.Agencies;

public sealed class LogoUploadResponse
{
    public string? ImageUrl { get; init; }
}
