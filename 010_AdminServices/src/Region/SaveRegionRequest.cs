/*
 * Carries a region save to RegionService.SaveRegion, with either a new image stream and its
 * original name or the existing image URL.
 */
namespace Admin.Services.Region;

public class SaveRegionRequest
{
    public int RegionID { get; set; }
    public string RegionName { get; set; } = string.Empty;
    public string ArabicName { get; set; } = string.Empty;
    public string? ExistingImageUrl { get; set; }       // for update without image change
    public Stream? ImageStream { get; set; }             // new image file
    public string? ImageOriginalName { get; set; }       // for extension check
}
