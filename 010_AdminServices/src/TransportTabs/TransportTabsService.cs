/*
 * Backs five child tabs of a transport master record: cancellations, modalities, stop sales,
 * prices and itineraries. Each tab follows the same pattern. Its list call returns an empty list
 * when the master id is not positive or the repository throws. Its save requires a saved master
 * record and some tab-specific fields before calling the repository, and its toggle and delete
 * calls share one repository method told apart by isActivateOnly. Saves report through
 * TabSaveResult, built by the Ok and Fail helpers, and every exception is logged and turned into a
 * failure value instead of being thrown on.
 */
using Admin.DTO;
using Admin.Repository.TransportTabs;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.TransportTabs
{
    public class TransportTabsService : ITransportTabsService
    {
        /// <summary>
        /// One repository serves all five tabs, with its own get, save and delete methods for each
        /// tab.
        /// </summary>
        private readonly ITransportTabsRepository _repo;
        private readonly ILogger<TransportTabsService> _logger;

        public TransportTabsService(ITransportTabsRepository repository, ILogger<TransportTabsService> logger)
        {
            _repo = repository;
            _logger = logger;
        }

        // ── Cancellations ─────────────────────────────────────
        public async Task<List<TransportCancellationDTO>> GetCancellations(long transportMasterId, bool onlyActive)
        {
            // A master id of zero or less means the master has not been saved yet, so there is
            // nothing to load and the repository is not queried.
            if (transportMasterId <= 0) return new List<TransportCancellationDTO>();
            try { return await _repo.GetCancellations(transportMasterId, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Cancellations list failed"); return new List<TransportCancellationDTO>(); }
        }
        /// <summary>
        /// Requires a saved master and a fare rule; a positive TransportCancellationId marks an
        /// edit and selects the "Updated" message.
        /// </summary>
        public async Task<TabSaveResult> SaveCancellation(TransportCancellationDTO dto)
        {
            if (dto.TransportMasterId <= 0) return Fail("Master record not saved yet");
            if (string.IsNullOrWhiteSpace(dto.FareRule)) return Fail("Fare rule is required");
            try { var id = await _repo.SaveCancellation(dto); return id > 0 ? Ok(0, dto.TransportCancellationId > 0 ? "Updated" : "Saved") : Fail("Save failed"); }
            catch (Exception ex) { _logger.LogError(ex, "Save cancellation failed"); return Fail("Error saving"); }
        }
        /// <summary>
        /// isActivateOnly true asks the repository to flip the active state rather than remove the
        /// row; any affected row counts as success.
        /// </summary>
        public async Task<bool> ToggleCancellation(long id)
        {
            try { return await _repo.DeleteCancellation(id, isActivateOnly: true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        /// <summary>
        /// The same repository call with isActivateOnly false performs the delete.
        /// </summary>
        public async Task<bool> DeleteCancellation(long id)
        {
            try { return await _repo.DeleteCancellation(id, isActivateOnly: false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ── Modalities ────────────────────────────────────────
        public async Task<List<TransportModalityDTO>> GetModalities(long transportMasterId, bool onlyActive)
        {
            if (transportMasterId <= 0) return new List<TransportModalityDTO>();
            try { return await _repo.GetModalities(transportMasterId, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Modalities list failed"); return new List<TransportModalityDTO>(); }
        }
        /// <summary>
        /// Fields are checked in the order name, modality code, cabin class, and only the first
        /// missing one is reported.
        /// </summary>
        public async Task<TabSaveResult> SaveModality(TransportModalityDTO dto)
        {
            if (dto.TransportMasterId <= 0) return Fail("Master record not saved yet");
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.ModalityCode)) return Fail("Modality code is required");
            if (string.IsNullOrWhiteSpace(dto.CabinClass)) return Fail("Cabin class is required");
            // The repository returns the saved row id, which is passed back in the result so the
            // caller can refer to the modality.
            try { var id = await _repo.SaveModality(dto); return id > 0 ? Ok(id, dto.TransportModalityId > 0 ? "Updated" : "Saved") : Fail("Save failed"); }
            catch (Exception ex) { _logger.LogError(ex, "Save modality failed"); return Fail("Error saving"); }
        }
        /// <summary>
        /// Follows the cancellation toggle: true only when at least one row changed.
        /// </summary>
        public async Task<bool> ToggleModality(long id)
        {
            try { return await _repo.DeleteModality(id, isActivateOnly: true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteModality(long id)
        {
            try { return await _repo.DeleteModality(id, isActivateOnly: false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ── Stop sales ────────────────────────────────────────
        public async Task<List<TransportStopSalesDTO>> GetStopSales(long transportMasterId, bool onlyActive)
        {
            if (transportMasterId <= 0) return new List<TransportStopSalesDTO>();
            try { return await _repo.GetStopSales(transportMasterId, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Stop sales list failed"); return new List<TransportStopSalesDTO>(); }
        }
        /// <summary>
        /// A stop-sales period belongs to one modality, so both the master id and a modality id
        /// must be positive before the dates are checked.
        /// </summary>
        public async Task<TabSaveResult> SaveStopSales(TransportStopSalesDTO dto)
        {
            if (dto.TransportMasterId <= 0) return Fail("Master record not saved yet");
            if (dto.TransportModalityId <= 0) return Fail("Modality is required");
            // Unset dates are caught first, so the ordering check below never compares against a
            // default value.
            if (dto.StopSalesFrom == default || dto.StopSalesTo == default) return Fail("From/To dates required");
            // Only a start after the end is rejected; equal dates pass and give a single-day
            // period.
            if (dto.StopSalesFrom > dto.StopSalesTo) return Fail("From must be before To");
            try { var id = await _repo.SaveStopSales(dto); return id > 0 ? Ok(id, dto.TransportStopSalesId > 0 ? "Updated" : "Saved") : Fail("Save failed"); }
            catch (Exception ex) { _logger.LogError(ex, "Save stop sales failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleStopSales(long id)
        {
            try { return await _repo.DeleteStopSales(id, isActivateOnly: true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteStopSales(long id)
        {
            try { return await _repo.DeleteStopSales(id, isActivateOnly: false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ── Prices ────────────────────────────────────────────
        public async Task<List<TransportPriceDTO>> GetPrices(long transportMasterId, bool onlyActive)
        {
            if (transportMasterId <= 0) return new List<TransportPriceDTO>();
            try { return await _repo.GetPrices(transportMasterId, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Prices list failed"); return new List<TransportPriceDTO>(); }
        }
        /// <summary>
        /// Price periods follow the same rules as stop sales: a master, a modality, both dates set,
        /// and From not after To.
        /// </summary>
        public async Task<TabSaveResult> SavePrice(TransportPriceDTO dto)
        {
            if (dto.TransportMasterId <= 0) return Fail("Master record not saved yet");
            if (dto.TransportModalityId <= 0) return Fail("Modality is required");
            if (dto.PricesFromdate == default || dto.PricesTodate == default) return Fail("From/To dates required");
            if (dto.PricesFromdate > dto.PricesTodate) return Fail("From must be before To");
            try { var id = await _repo.SavePrice(dto); return id > 0 ? Ok(id, dto.TransportPriceId > 0 ? "Updated" : "Saved") : Fail("Save failed"); }
            catch (Exception ex) { _logger.LogError(ex, "Save price failed"); return Fail("Error saving"); }
        }
        public async Task<bool> TogglePrice(long id)
        {
            try { return await _repo.DeletePrice(id, isActivateOnly: true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeletePrice(long id)
        {
            try { return await _repo.DeletePrice(id, isActivateOnly: false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ── Itineraries ───────────────────────────────────────
        public async Task<List<TransportItineraryDTO>> GetItineraries(long transportMasterId, bool onlyActive)
        {
            if (transportMasterId <= 0) return new List<TransportItineraryDTO>();
            try { return await _repo.GetItineraries(transportMasterId, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Itineraries list failed"); return new List<TransportItineraryDTO>(); }
        }
        /// <summary>
        /// Unlike stop sales and prices, itineraries need no modality, only the master and a valid
        /// date range.
        /// </summary>
        public async Task<TabSaveResult> SaveItinerary(TransportItineraryDTO dto)
        {
            if (dto.TransportMasterId <= 0) return Fail("Master record not saved yet");
            if (dto.FromDate == default || dto.ToDate == default) return Fail("From/To dates required");
            if (dto.FromDate > dto.ToDate) return Fail("From must be before To");
            // A TransportIternaryId above zero means the row already exists, which selects the
            // "Updated" message.
            try { var id = await _repo.SaveItinerary(dto); return id > 0 ? Ok(id, dto.TransportIternaryId > 0 ? "Updated" : "Saved") : Fail("Save failed"); }
            catch (Exception ex) { _logger.LogError(ex, "Save itinerary failed"); return Fail("Error saving"); }
        }
        public async Task<bool> ToggleItinerary(long id)
        {
            try { return await _repo.DeleteItinerary(id, isActivateOnly: true) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; }
        }
        public async Task<bool> DeleteItinerary(long id)
        {
            try { return await _repo.DeleteItinerary(id, isActivateOnly: false) > 0; }
            catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; }
        }

        // ── Helpers ───────────────────────────────────────────
        private static TabSaveResult Ok(long id, string msg)   => new TabSaveResult { Success = true, Id = id, Message = msg };
        /// <summary>
        /// Fail leaves Id at its default value, so a failed save never carries an id.
        /// </summary>
        private static TabSaveResult Fail(string msg)          => new TabSaveResult { Success = false, Message = msg };
    }
}
