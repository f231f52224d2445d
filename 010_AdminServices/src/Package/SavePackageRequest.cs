/*
 * Package save input that pairs the package data with new uploads, each held in memory as a file
 * name and its bytes.
 */
using Admin.DTO;

namespace Admin.Services.Package;

public class SavePackageRequest
{
    public PackageItemDTO Package { get; set; } = new();
    public List<UploadedImage> NewImages { get; set; } = new();
}

public class UploadedImage
{
    public string FileName { get; set; } = string.Empty;
    public byte[] Content { get; set; } = Array.Empty<byte>();
}
