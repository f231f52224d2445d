/*
 * Upload root and public route for package images, defaulting to /uploads/package.
 */
namespace Admin.Services.Package;

public class PackageStorageOptions : IPackageStorageOptions
{
    public string UploadRoot { get; set; } = string.Empty;
    public string PublicRoute { get; set; } = "/uploads/package";
}
