/*
 * Manages route discounts with the same list, read, save, toggle and delete shape as the markup
 * service. Save returns DiscountSaveResult, and there are no lookup calls.
 */
using Admin.DTO;

namespace Admin.Services.DestinationWiseDiscount;

/// <summary>
/// Destination Discount — admin-defined discount applied to specific routes
/// (departure + destination cities). Same shape as Destination Markup.
///
/// Discount value magnitude is identical to Packages → Destination Discount;
/// sign is inverted at sproc boundary.
/// </summary>
public interface IDestinationWiseDiscountService
{
    /// <summary>
    /// Mode, branch, agency, API and transaction type are required ints; only the name, currency
    /// and agency-list filters may be null.
    /// </summary>
    Task<List<DestinationWiseDiscountListRow>> GetList(
        int mode,
        int iataBranchId,
        int agencyId,
        int apiId,
        int transactionTypeId,
        string? filterName,
        int? userIataBranchId,
        bool isTravelAgent,
        string? currencyFilter = null,
        IReadOnlyList<int>? agencyFilter = null);

    Task<DestinationWiseDiscountDetail?> GetById(int discountId);

    /// <summary>Lưu Destination Discount. Sprocs tự derive scope.</summary>
    Task<DiscountSaveResult> Save(
        SaveDestinationWiseDiscountRequest req,
        string? userName,
        int? userIataBranchId,
        bool isSuperAdmin,
        bool nameOptional = false);

    Task<bool> ToggleActive(int discountId);
    Task<bool> Delete(int discountId);
}
