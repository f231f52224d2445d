/*
 * Declares operations for each tab's rows, which belong to one activity master. Lists take the
 * activityMasterId, while save, toggle and delete work from the row dto or the row id alone. Every
 * tab except Images follows the same list, save, toggle and delete pattern.
 */
using Admin.DTO;

namespace Admin.Services.ActivityTabs;

/// <summary>
/// Activity-page multi-row tabs (Additional Info, Price, Cancellation, Images, Stop Sales, Vehicles)
/// belonging to an activity master row.
/// </summary>
public interface IActivityTabsService
{
    // --- Additional Info tab ---
    Task<List<ActivityAdditionalInfoDTO>> GetAdditionalInfos(long activityMasterId, bool onlyActive);
    Task<ActivityTabSaveResult> SaveAdditionalInfo(ActivityAdditionalInfoDTO dto);
    Task<bool> ToggleAdditionalInfo(long id);
    Task<bool> DeleteAdditionalInfo(long id);

    // --- Price tab ---
    Task<List<ActivityPriceDTO>> GetPrices(long activityMasterId, bool onlyActive);
    Task<ActivityTabSaveResult> SavePrice(ActivityPriceDTO dto);
    Task<bool> TogglePrice(long id);
    Task<bool> DeletePrice(long id);

    // --- Cancellation tab ---
    Task<List<ActivityCancellationDTO>> GetCancellations(long activityMasterId, bool onlyActive);
    Task<ActivityTabSaveResult> SaveCancellation(ActivityCancellationDTO dto);
    Task<bool> ToggleCancellation(long id);
    Task<bool> DeleteCancellation(long id);

    // --- Images tab ---
    Task<List<ActivityImageDTO>> GetImages(long activityMasterId);
    /// <summary>
    /// Images are listed without an onlyActive filter and offer only save and delete, with no
    /// toggle.
    /// </summary>
    Task<ActivityTabSaveResult> SaveImage(ActivityImageDTO dto);
    Task<bool> DeleteImage(long id);

    // --- Stop Sales tab ---
    Task<List<ActivityStopSalesDTO>> GetStopSales(long activityMasterId, bool onlyActive);
    Task<ActivityTabSaveResult> SaveStopSales(ActivityStopSalesDTO dto);
    Task<bool> ToggleStopSales(long id);
    Task<bool> DeleteStopSales(long id);

    // --- Vehicles tab ---
    Task<List<ActivityVehicleDTO>> GetVehicles(long activityMasterId, bool onlyActive);
    Task<ActivityTabSaveResult> SaveVehicle(ActivityVehicleDTO dto);
    Task<bool> ToggleVehicle(long id);
    Task<bool> DeleteVehicle(long id);
}
