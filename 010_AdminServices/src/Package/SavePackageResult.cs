/*
 * Outcome of a package save, with the package id and a message.
 */
namespace Admin.Services.Package;

public class SavePackageResult
{
    public bool Success { get; set; }
    public long PackageId { get; set; }
    public string? Message { get; set; }
}
