/*
 * Generates coupon codes and checks whether a code exists. It also lists coupons with a code
 * filter or a disabled-only switch, and fetches, saves, disables and deletes them.
 */
using Admin.DTO;

namespace Admin.Services.CouponCodeGeneration;

/// <summary>
/// Coupon Code Generation management for the DORSARIO v12 Admin Panel.
/// Manages promotional discount codes — each coupon has a discount amount,
/// validity period, usage limit, and distribution channel flags.
/// </summary>
public interface ICouponCodeGenerationService
{
    /// <summary>
    /// Generating a code and saving it are separate calls, and Exists lets a caller check a code
    /// before saving.
    /// </summary>
    Task<string> GenerateCode();
    Task<List<CouponCodeListItemDTO>> List(string? filterCode, bool onlyDisabled);
    Task<CouponCodeEditDTO?> GetById(long couponHeaderId);
    Task<bool> Save(CouponCodeSaveRequest req, long currentUserId);
    Task<bool> Disable(long couponHeaderId, long currentUserId);
    Task<bool> Delete(long couponHeaderId, long currentUserId);
    Task<bool> Exists(string code);
}
