/*
 * Coupon list filter by code text, with OnlyDisabled defaulting to false.
 */
namespace Admin.Models.Requests.CouponCodeGeneration;

public sealed class ListCouponCodeGenerationRequest
{
    public string? FilterCode { get; set; }
    public bool OnlyDisabled { get; set; }
}
