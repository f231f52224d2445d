/*
 * Manages two image sets behind the admin login page: login images and deal images. Each set can
 * be listed, saved, and deleted by a long id. Saves and deletes return a result object rather than
 * a bool, so callers read the outcome from that object.
 */
using Admin.DTO;

namespace Admin.Services.AdminLoginImage;

/// <summary>
/// Admin Login URL management for the DORSARIO v12 Admin Panel — manages two
/// related sub-resources:
///
///   1. <b>Login Images</b>: hero image shown above the login
///      form. One image per tenant per application type (e.g. agent app
///      finds its bg by Application = "agent").
///
///   2. <b>Deal Images</b>: promotional/seasonal deal
///      tiles shown alongside the hero image on special occasions.
///      Multiple active deal images can coexist; admins toggle them on /
///      off as campaigns progress.
///
/// Both sub-resources share the same tenant + application context (header +
/// body/query). The DTO carries those values not the request bodies.
/// </summary>
public interface IAdminLoginImageService
{
    // ── Login Image methods ──────────────────────────────────────────────

    Task<List<AdminLoginImageDTO>> GetImages();
    Task<AdminLoginImageSaveResult> SaveImage(AdminLoginImageSaveRequest req);
    /// <summary>
    /// Delete reuses the save result type, so callers check a deletion the same way they check a
    /// save.
    /// </summary>
    Task<AdminLoginImageSaveResult> DeleteImage(long id);

    // ── Deal Image methods ───────────────────────────────────────────────

    Task<List<AdminLoginDealDTO>> GetDeals();
    /// <summary>
    /// Deal saves use their own request and result types, kept separate from the login image ones.
    /// </summary>
    Task<AdminLoginDealSaveResult> SaveDeal(AdminLoginDealSaveRequest req);
    Task<AdminLoginDealSaveResult> DeleteDeal(long id);
}
