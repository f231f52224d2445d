/*
 * Handles two parallel record sets, loyalty settings and discount settings. Each set has list,
 * fetch, save, delete and toggle calls by a long id. Writes take the acting user's id and return
 * only a success flag, so a failure carries no reason.
 */
using Admin.DTO;

namespace Admin.Services.ApplicationDownloadManagement;

/// <summary>
/// Manages all B2C setting records used when users download the Umrah B2C application.
/// Two concepts live here: Loyalty (gift on redemption) and Discount (entry coupon).
/// </summary>
public interface IApplicationDownloadManagementService
{
    Task<List<AppDownloadLoyaltyDTO>> ListLoyalty();
    Task<AppDownloadLoyaltyDTO?> GetLoyalty(long id);
    /// <summary>Inserts when dto.SettingId==0, otherwise updates the existing row.</summary>
    Task<bool> SaveLoyalty(AppDownloadLoyaltyDTO dto, long currentUserId);
    /// <summary>DB DELETE so a brand-new user can reuse the same language + supplier combination.</summary>
    Task<bool> DeleteLoyalty(long id, long currentUserId);
    /// <summary>
    /// Toggling is separate from saving, so flipping a row's state needs no full DTO.
    /// </summary>
    Task<bool> ToggleLoyalty(long id, long currentUserId);

    /// <summary>
    /// The discount methods mirror the loyalty ones above, including a nullable single-row fetch.
    /// </summary>
    Task<List<AppDownloadDiscountDTO>> ListDiscount();
    Task<AppDownloadDiscountDTO?> GetDiscount(long id);
    Task<bool> SaveDiscount(AppDownloadDiscountDTO dto, long currentUserId);
    Task<bool> DeleteDiscount(long id, long currentUserId);
    Task<bool> ToggleDiscount(long id, long currentUserId);
}
