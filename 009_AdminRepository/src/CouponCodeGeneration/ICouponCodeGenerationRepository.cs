/*
 * Generates, lists, edits, disables and deletes coupon codes with their limits. Save takes the
 * acting user's id. Exists checks two tables while GenerateCode's uniqueness check covers one, so
 * a code typed by a user is best checked through Exists.
 */
using Admin.DTO;

namespace Admin.Repository.CouponCodeGeneration;

public interface ICouponCodeGenerationRepository
{
    /// <summary>Generate a random A-Z 0-9 code that doesn't already exist in Billing_Coupon_Header.</summary>
    Task<string> GenerateCode();

    /// <summary>Search by code (empty/blank matches all); onlyDisabled=true returns only flag=2 rows.</summary>
    Task<List<CouponCodeListItemDTO>> List(string filterCode, bool onlyDisabled);

    Task<CouponCodeEditDTO?> GetById(long couponHeaderId);

    /// <summary>Insert (id=0) or update (id&gt;0) header + replace all limits atomically.</summary>
    Task<int> Save(CouponCodeSaveRequest req, long currentUserId);

    /// <summary>Soft-disable a single coupon (Flag=2).</summary>
    Task<bool> Disable(long couponHeaderId);

    /// <summary>Own-only delete — blocked if limits are still assigned.</summary>
    Task<bool> Delete(long couponHeaderId);

    /// <summary>True if a coupon code already exists (Best_Coupon_Code or Billing_Coupon_Header).</summary>
    Task<bool> Exists(string code);
}
