/*
 * Backs the tabs of one bookable activity: additional info, prices, cancellation rules, images,
 * stop-sale periods and vehicles. All of them are keyed by the activity master id. Each tab
 * follows the same path: list through the repository, save after validation, then toggle or
 * delete. A save rejects bad input through Fail, marks new rows active, calls the repository and
 * wraps a positive returned id with Ok. Exceptions are logged and become an empty list, false or a
 * generic "Error saving" result. Images differ from the rest: they have no active filter, no
 * toggle and no active defaulting.
 */
using Admin.DTO;
using Admin.Repository.ActivityTabs;
using Microsoft.Extensions.Logging;

namespace Admin.Services.ActivityTabs
{
    public class ActivityTabsService : IActivityTabsService
    {
        /// <summary>
        /// One repository serves all six tabs.
        /// </summary>
        private readonly IActivityTabsRepository _repo;
        private readonly ILogger<ActivityTabsService> _logger;

        public ActivityTabsService(IActivityTabsRepository repository, ILogger<ActivityTabsService> logger)
        {
            this._repo = repository;
            this._logger = logger;
        }

        // ---------- AddInfo ----------
        public async Task<List<ActivityAdditionalInfoDTO>> GetAdditionalInfos(long activityMasterId, bool onlyActive)
        {
            // onlyActive is passed straight through; any failure yields an empty list.
            try { return await this._repo.GetAdditionalInfos(activityMasterId, onlyActive); }
            catch (Exception ex) { this._logger.LogError(ex, "AddInfo list"); return new List<ActivityAdditionalInfoDTO>(); }
        }

        public async Task<ActivityTabSaveResult> SaveAdditionalInfo(ActivityAdditionalInfoDTO dto)
        {
            // Every save starts by requiring a positive activity master id, so no tab row is sent
            // without an owning activity.
            if (dto.IActivityMasterId <= 0) return Fail("Activity is required");
            if (string.IsNullOrWhiteSpace(dto.IActivityHeading)) return Fail("Heading is required");
            if (string.IsNullOrWhiteSpace(dto.IActivityAdditionalInfo)) return Fail("Additional info is required");
            // An id of 0 marks a new row, which always starts active.
            if (dto.IActivityAddInfoId == 0) dto.IsActive = true;
            try
            {
                var id = await this._repo.SaveAdditionalInfo(dto);
                // The result carries the id the repository returned, so the id of a newly created
                // row reaches the caller. The message depends on the request id.
                return id > 0 ? Ok(id, dto.IActivityAddInfoId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { this._logger.LogError(ex, "Save AddInfo"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Toggle and delete share one repository method, told apart by the boolean; a result above
        /// zero is success.
        /// </summary>
        public async Task<bool> ToggleAdditionalInfo(long id) { try { return await this._repo.DeleteAdditionalInfo(id, true) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteAdditionalInfo(long id) { try { return await this._repo.DeleteAdditionalInfo(id, false) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Delete"); return false; } }

        // ---------- Price ----------
        public async Task<List<ActivityPriceDTO>> GetPrices(long activityMasterId, bool onlyActive)
        {
            try { return await this._repo.GetPrices(activityMasterId, onlyActive); }
            catch (Exception ex) { this._logger.LogError(ex, "Price list"); return new List<ActivityPriceDTO>(); }
        }

        public async Task<ActivityTabSaveResult> SavePrice(ActivityPriceDTO dto)
        {
            if (dto.IActivityMasterId <= 0) return Fail("Activity is required");
            // Min must not be negative and max must be at least min. For example, min 2 and max 1
            // fails, while min 2 and max 2 passes.
            if (dto.MinOccupancy < 0 || dto.MaxOccupancy < dto.MinOccupancy) return Fail("Invalid occupancy range");
            // Only one pricing mode is checked. A flat fare checks BaseFare, while per-pax pricing
            // checks the adult, child and infant prices instead. So IsPricePerPax true with
            // BaseFare -5 still passes.
            if (!dto.IsPricePerPax && dto.BaseFare < 0) return Fail("Base fare must be >= 0");
            if (dto.IsPricePerPax && (dto.AdultPrice < 0 || dto.ChildPrice < 0 || dto.InfantPrice < 0)) return Fail("Per-pax prices must be >= 0");
            if (dto.ActivityPriceId == 0) dto.IsActive = true;
            try
            {
                var id = await this._repo.SavePrice(dto);
                return id > 0 ? Ok(id, dto.ActivityPriceId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { this._logger.LogError(ex, "Save price"); return Fail("Error saving"); }
        }

        public async Task<bool> TogglePrice(long id) { try { return await this._repo.DeletePrice(id, true) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Toggle price"); return false; } }
        public async Task<bool> DeletePrice(long id) { try { return await this._repo.DeletePrice(id, false) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Delete price"); return false; } }

        // ---------- Cancellation ----------
        public async Task<List<ActivityCancellationDTO>> GetCancellations(long activityMasterId, bool onlyActive)
        {
            try { return await this._repo.GetCancellations(activityMasterId, onlyActive); }
            catch (Exception ex) { this._logger.LogError(ex, "Cancel list"); return new List<ActivityCancellationDTO>(); }
        }

        public async Task<ActivityTabSaveResult> SaveCancellation(ActivityCancellationDTO dto)
        {
            if (dto.IActivityMasterId <= 0) return Fail("Activity is required");
            // Days is a string and only has to be non-blank; its content is not parsed here.
            if (string.IsNullOrWhiteSpace(dto.Days)) return Fail("Days is required");
            if (string.IsNullOrWhiteSpace(dto.Description)) return Fail("Description is required");
            // A rate of zero is allowed; only negative rates are rejected.
            if (dto.CancellationRate < 0) return Fail("Rate must be >= 0");
            if (dto.ActivityCancellationId == 0) dto.IsActive = true;
            try
            {
                var id = await this._repo.SaveCancellation(dto);
                return id > 0 ? Ok(id, dto.ActivityCancellationId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { this._logger.LogError(ex, "Save cancellation"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleCancellation(long id) { try { return await this._repo.DeleteCancellation(id, true) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Toggle cancellation"); return false; } }
        public async Task<bool> DeleteCancellation(long id) { try { return await this._repo.DeleteCancellation(id, false) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Delete cancellation"); return false; } }

        // ---------- Image ----------
        public async Task<List<ActivityImageDTO>> GetImages(long activityMasterId)
        {
            try { return await this._repo.GetImages(activityMasterId); }
            catch (Exception ex) { this._logger.LogError(ex, "Image list"); return new List<ActivityImageDTO>(); }
        }

        public async Task<ActivityTabSaveResult> SaveImage(ActivityImageDTO dto)
        {
            if (dto.IActivityMasterId <= 0) return Fail("Activity is required");
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Name is required");
            // Image has no active flag here, and its message is always "Saved" because nothing
            // checks for an existing id.
            if (string.IsNullOrWhiteSpace(dto.Image)) return Fail("Image is required");
            try
            {
                var id = await this._repo.SaveImage(dto);
                return id > 0 ? Ok(id, "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { this._logger.LogError(ex, "Save image"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Images are deleted through a single repository call with no toggle flag.
        /// </summary>
        public async Task<bool> DeleteImage(long id) { try { return await this._repo.DeleteImage(id) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Delete image"); return false; } }

        // ---------- StopSales ----------
        public async Task<List<ActivityStopSalesDTO>> GetStopSales(long activityMasterId, bool onlyActive)
        {
            try { return await this._repo.GetStopSales(activityMasterId, onlyActive); }
            catch (Exception ex) { this._logger.LogError(ex, "StopSales list"); return new List<ActivityStopSalesDTO>(); }
        }

        public async Task<ActivityTabSaveResult> SaveStopSales(ActivityStopSalesDTO dto)
        {
            if (dto.IActivityMasterId <= 0) return Fail("Activity is required");
            // Both dates must be present before they are compared. Equal From and To dates are
            // accepted, and only To earlier than From is rejected.
            if (dto.ActivityStopSalesFrom == null || dto.ActivityStopSalesTo == null) return Fail("From/To dates are required");
            if (dto.ActivityStopSalesTo < dto.ActivityStopSalesFrom) return Fail("To date must be >= From date");
            if (dto.ActivityStopSalesId == 0) dto.IsActive = true;
            try
            {
                var id = await this._repo.SaveStopSales(dto);
                return id > 0 ? Ok(id, dto.ActivityStopSalesId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { this._logger.LogError(ex, "Save stop sales"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleStopSales(long id) { try { return await this._repo.DeleteStopSales(id, true) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Toggle stop sales"); return false; } }
        public async Task<bool> DeleteStopSales(long id) { try { return await this._repo.DeleteStopSales(id, false) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Delete stop sales"); return false; } }

        // ---------- Vehicle ----------
        public async Task<List<ActivityVehicleDTO>> GetVehicles(long activityMasterId, bool onlyActive)
        {
            try { return await this._repo.GetVehicles(activityMasterId, onlyActive); }
            catch (Exception ex) { this._logger.LogError(ex, "Vehicle list"); return new List<ActivityVehicleDTO>(); }
        }

        public async Task<ActivityTabSaveResult> SaveVehicle(ActivityVehicleDTO dto)
        {
            if (dto.IActivityMasterId <= 0) return Fail("Activity is required");
            // A vehicle row needs a positive vehicle master id. Only the flat base fare is
            // range-checked; per-pax vehicles get no price check here.
            if (dto.VehicleMasterId <= 0) return Fail("Vehicle is required");
            if (!dto.IsPricePerPax && dto.BaseFare < 0) return Fail("Base fare must be >= 0");
            if (dto.ActivityVehiclePriceId == 0) dto.IsActive = true;
            try
            {
                var id = await this._repo.SaveVehicle(dto);
                return id > 0 ? Ok(id, dto.ActivityVehiclePriceId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { this._logger.LogError(ex, "Save vehicle"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleVehicle(long id) { try { return await this._repo.DeleteVehicle(id, true) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Toggle vehicle"); return false; } }
        public async Task<bool> DeleteVehicle(long id) { try { return await this._repo.DeleteVehicle(id, false) > 0; } catch (Exception ex) { this._logger.LogError(ex, "Delete vehicle"); return false; } }

        /// <summary>
        /// Ok carries the saved id; Fail leaves Id at its default and sets only the message.
        /// </summary>
        private static ActivityTabSaveResult Ok(long id, string msg) => new() { Success = true, Id = id, Message = msg };
        private static ActivityTabSaveResult Fail(string msg) => new() { Success = false, Message = msg };
    }
}
