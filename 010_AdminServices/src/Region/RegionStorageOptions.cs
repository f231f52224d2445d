/*
 * RegionService prefixes relative image URLs with PublicRoute when listing regions.
 */
namespace Admin.Services.Region;

public class RegionStorageOptions : IRegionStorageOptions
{
    public string UploadRoot { get; set; } = string.Empty;
    public string PublicRoute { get; set; } = "/uploads/region";
}
