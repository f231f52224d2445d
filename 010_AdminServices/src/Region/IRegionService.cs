/*
 * Contract for regions keyed by a long id, plus a storage source that gives an upload root and a
 * public route.
 */
using Admin.DTO;

namespace Admin.Services.Region;

public interface IRegionService
{
    Task<List<RegionNameDTO>> GetRegions();
    Task<SaveRegionResult> SaveRegion(SaveRegionRequest request);
    /// <summary>
    /// Disable and delete are separate calls, and both return a bool.
    /// </summary>
    Task<bool> DisableRegion(long regionId);
    Task<bool> DeleteRegion(long regionId);
}

/// <summary>Configurable storage source for region images.</summary>
public interface IRegionStorageOptions
{
    string UploadRoot { get; }
    string PublicRoute { get; }
}
