/*
 * Init-only response holding an optional Url, left null unless set.
 */
namespace Admin.Models.Responses.Branches;

public sealed class CertificateUploadResponse
{
    public string? Url { get; init; }
}
