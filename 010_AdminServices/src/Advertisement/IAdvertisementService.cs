using Admin.DTO;

namespace Admin.Services.Advertisement;

/// <summary>
/// Advertisement Management for the DORSARIO v12 Admin Panel.
/// Manages promotional carousels shown to B2B agents, B2C websites, OTA
/// partners, and wallet users. Each ad has a title, image, click-through
/// URL, and status flags. Admins control display order via DisplayLevel.
///
/// Routes covered:
///   - GET  api/admin/v12/AdvertisementManagement/GetAll
///   - GET  api/admin/v12/AdvertisementManagement/GetById
///   - POST api/admin/v12/AdvertisementManagement/Save
/// </summary>
public interface IAdvertisementService
{
    /// <summary>
    /// List all advertisements. UI shows two tabs: active (Status=1) and
    /// inactive (Status=2). The caller filters client-side using
    /// AdvertisementDTO.Status — backend returns all rows in one pass.
    /// </summary>
    Task<List<AdvertisementDTO>> GetAll();

    /// <summary>
    /// Get a single advertisement by primary key. Returns null when the
    /// row doesn't exist (or has was_deleted = 1).
    /// </summary>
    Task<AdvertisementDTO?> GetById(int adId);

    /// <summary>
    /// Create or edit an advertisement. Routes to spAdvertisementCreate
    /// when ad_id is null/0, else spAdvertisementEdit. B2B branch uploads
    /// the image to S3 first (caller's responsibility); other branches
    /// pass the URL directly from the UI's AWS flow.
    /// </summary>
    Task<AdvertisementSaveResult> Save(AdvertisementSaveRequest req);

    /// <summary>
    /// Soft-delete an advertisement (sets was_deleted=1, status=2).
    /// The row stays in the DB but disappears from GetAll. The Inactive
    /// tab then surfaces it so admins can review or restore manually.
    /// </summary>
    Task<AdvertisementSaveResult> Delete(int adId);
}
