/*
 * Carries the optional coupon code whose existence is checked; it may be null.
 */
namespace Admin.Models.Requests.CouponCodeGeneration;

public sealed class CouponCodeGenerationExistsRequest
{
    public string? Code { get; set; }
}
