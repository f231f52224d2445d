/*
 * Validates and forwards app-download loyalty and discount rows to the repository, returning DTOs
 * and booleans straight from it. Reads and deletes with a non-positive id return null or false
 * without touching the repository, and saves succeed only when the repository reports a positive
 * count. Toggles read the row, flip IsActive and write it back through the same save call that
 * edits use.
 */
using Admin.DTO;
using Admin.Repository.ApplicationDownloadManagement;

namespace Admin.Services.ApplicationDownloadManagement;

/// <summary>
/// Business-logic layer over <see cref="IApplicationDownloadManagementRepository"/>.
/// Enforces the validation rules for app-download loyalty and discount rows
/// and exposes shapes the controller can serialize directly.
/// </summary>
public class ApplicationDownloadManagementService : IApplicationDownloadManagementService
{
    private IApplicationDownloadManagementRepository _repository;

    public ApplicationDownloadManagementService(IApplicationDownloadManagementRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<AppDownloadLoyaltyDTO>> ListLoyalty()
        => await _repository.ListLoyalty();

    public async Task<AppDownloadLoyaltyDTO?> GetLoyalty(long id)
        => id > 0 ? await _repository.GetLoyaltyById(id) : null;

    public async Task<bool> SaveLoyalty(AppDownloadLoyaltyDTO dto, long currentUserId)
    {
        // A null body or a LoyaltyPoint of zero or below is rejected before any write, so
        // LoyaltyPoint 0 returns false.
        if (dto == null || dto.LoyaltyPoint <= 0) return false;
        return await _repository.SaveLoyalty(dto) > 0;
    }

    public async Task<bool> DeleteLoyalty(long id, long currentUserId)
        => id > 0 && await _repository.DeleteLoyalty(id) > 0;

    public async Task<bool> ToggleLoyalty(long id, long currentUserId)
    {
        // A missing row, or one whose AppDownloadLoyaltyId is not positive, returns false instead
        // of being saved as a new row.
        AppDownloadLoyaltyDTO? row = await _repository.GetLoyaltyById(id);
        if (row == null || row.AppDownloadLoyaltyId <= 0) return false;
        row.IsActive = !row.IsActive;
        return await _repository.SaveLoyalty(row) > 0;
    }

    public async Task<List<AppDownloadDiscountDTO>> ListDiscount()
        => await _repository.ListDiscount();

    public async Task<AppDownloadDiscountDTO?> GetDiscount(long id)
        => id > 0 ? await _repository.GetDiscountById(id) : null;

    public async Task<bool> SaveDiscount(AppDownloadDiscountDTO dto, long currentUserId)
    {
        // Discount and NoOfBookings must both be above zero, so either one at zero rejects the
        // save.
        if (dto == null || dto.Discount <= 0 || dto.NoOfBookings <= 0) return false;
        return await _repository.SaveDiscount(dto) > 0;
    }

    public async Task<bool> DeleteDiscount(long id, long currentUserId)
        => id > 0 && await _repository.DeleteDiscount(id) > 0;

    public async Task<bool> ToggleDiscount(long id, long currentUserId)
    {
        AppDownloadDiscountDTO? row = await _repository.GetDiscountById(id);
        if (row == null || row.AppCoponDiscountId <= 0) return false;
        row.IsActive = !row.IsActive;
        return await _repository.SaveDiscount(row) > 0;
    }
}
