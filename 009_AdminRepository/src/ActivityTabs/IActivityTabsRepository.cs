/*
 * Manages the per-activity tabs: additional info, prices, cancellation rules, images, stop-sale
 * periods and transport vehicles. Every list is scoped to one activityMasterId, and every save
 * takes a DTO and returns a long. Most lists take an onlyActive filter, and most deletes take an
 * onlyDisable flag.
 */
using Admin.DTO;

namespace Admin.Repository.ActivityTabs;

public interface IActivityTabsRepository
{
    // AdditionalInfo ---------------------------------------------------------

    Task<List<ActivityAdditionalInfoDTO>> GetAdditionalInfos(long activityMasterId, bool onlyActive);
    Task<long> SaveAdditionalInfo(ActivityAdditionalInfoDTO dto);
    Task<int> DeleteAdditionalInfo(long id, bool onlyDisable);

    // Price ------------------------------------------------------------------

    Task<List<ActivityPriceDTO>> GetPrices(long activityMasterId, bool onlyActive);
    Task<long> SavePrice(ActivityPriceDTO dto);
    Task<int> DeletePrice(long id, bool onlyDisable);

    // Cancellation -----------------------------------------------------------

    Task<List<ActivityCancellationDTO>> GetCancellations(long activityMasterId, bool onlyActive);
    Task<long> SaveCancellation(ActivityCancellationDTO dto);
    Task<int> DeleteCancellation(long id, bool onlyDisable);

    // Images -----------------------------------------------------------------

    Task<List<ActivityImageDTO>> GetImages(long activityMasterId);
    Task<long> SaveImage(ActivityImageDTO dto);
    Task<int> DeleteImage(long id);

    // StopSales --------------------------------------------------------------

    Task<List<ActivityStopSalesDTO>> GetStopSales(long activityMasterId, bool onlyActive);
    Task<long> SaveStopSales(ActivityStopSalesDTO dto);
    Task<int> DeleteStopSales(long id, bool onlyDisable);

    // TransportType ----------------------------------------------------------

    Task<List<ActivityVehicleDTO>> GetVehicles(long activityMasterId, bool onlyActive);
    Task<long> SaveVehicle(ActivityVehicleDTO dto);
    Task<int> DeleteVehicle(long id, bool onlyDisable);
}
