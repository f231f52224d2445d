/*
 * Validates and saves the child records of a transfer across seven tabs: routes, prices,
 * supplements, stop-sale periods, cancellation rules, images and waiting charges. Most tabs follow
 * the same pattern. A list call passes an id and an onlyActive flag through. A save checks its
 * fields, marks new records active and maps the repository's returned id into a result. Toggle and
 * delete share one repository method, told apart by a boolean. Images break the pattern: they have
 * no active flag, no toggle and a fixed save message. Exceptions are logged and turned into an
 * empty list, false or a failed result, and the Ok and Fail helpers build every save result.
 */
using Admin.DTO;
using Admin.Repository.TransferTabs;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.TransferTabs
{
    public class TransferTabsService : ITransferTabsService
    {
        private readonly ITransferTabsRepository _repo;
        private readonly ILogger<TransferTabsService> _logger;

        public TransferTabsService(ITransferTabsRepository repository, ILogger<TransferTabsService> logger)
        {
            _repo = repository;
            _logger = logger;
        }

        // ── Route ──
        public async Task<List<TransferRouteDTO>> GetRoutes(long id, bool onlyActive)
        {
            // An exception gives an empty list, the same as a transfer with no routes.
            try { return await _repo.GetRoutes(id, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Route list"); return new List<TransferRouteDTO>(); }
        }

        /// <summary>
        /// Every save here first requires a positive ITransferMasterId, so no child record goes to
        /// the repository without a parent transfer id.
        /// </summary>
        public async Task<TransferTabSaveResult> SaveRoute(TransferRouteDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            if (string.IsNullOrWhiteSpace(dto.RouteName)) return Fail("Route name is required");
            // Both city ids must be positive. A route whose From and To cities are the same
            // passes, because no check compares them.
            if (dto.FromCityId <= 0 || dto.ToCityId <= 0) return Fail("From and To cities are required");
            // A zero id means a new route, which is always created active; an update keeps the
            // caller's flag.
            if (dto.ITransferRouteId == 0) dto.IsActive = true;

            try
            {
                var newId = await _repo.SaveRoute(dto);
                // A returned id of zero or below becomes "Save failed". Otherwise the message
                // follows the id sent in: 0 gives "Saved" and a positive id gives "Updated".
                return newId > 0 ? Ok(newId, dto.ITransferRouteId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save route"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Passes true to DeleteRoute, while DeleteRoute below passes false. Success is a return
        /// value above zero, and an exception gives false.
        /// </summary>
        public async Task<bool> ToggleRoute(long id) { try { return await _repo.DeleteRoute(id, true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle route"); return false; } }
        public async Task<bool> DeleteRoute(long id) { try { return await _repo.DeleteRoute(id, false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete route"); return false; } }

        // ── Price ──
        public async Task<List<TransferPriceDTO>> GetPrices(long id, bool onlyActive)
        {
            try { return await _repo.GetPrices(id, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Price list"); return new List<TransferPriceDTO>(); }
        }

        /// <summary>
        /// A price needs a parent transfer and a positive vehicle id; no price amount is checked
        /// here.
        /// </summary>
        public async Task<TransferTabSaveResult> SavePrice(TransferPriceDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            if (dto.VehicleMasterId <= 0) return Fail("Vehicle is required");
            // New price rows are always created active.
            if (dto.ITransferPriceId == 0) dto.IsActive = true;

            try
            {
                var newId = await _repo.SavePrice(dto);
                return newId > 0 ? Ok(newId, dto.ITransferPriceId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save price"); return Fail("Error saving"); }
        }

        public async Task<bool> TogglePrice(long id) { try { return await _repo.DeletePrice(id, true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle price"); return false; } }
        public async Task<bool> DeletePrice(long id) { try { return await _repo.DeletePrice(id, false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete price"); return false; } }

        // ── Supplements ──
        public async Task<List<TransferSupplementDTO>> GetSupplements(long id, bool onlyActive)
        {
            try { return await _repo.GetSupplements(id, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Supplement list"); return new List<TransferSupplementDTO>(); }
        }

        /// <summary>
        /// A supplement needs a parent transfer, a non-blank name and a non-negative amount.
        /// </summary>
        public async Task<TransferTabSaveResult> SaveSupplement(TransferSupplementDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            if (string.IsNullOrWhiteSpace(dto.SupplementName)) return Fail("Name is required");
            // Zero passes, so a supplement with no charge can be saved; only a negative amount
            // fails.
            if (dto.Amount < 0) return Fail("Amount must be >= 0");
            if (dto.ITransferSupplementId == 0) dto.IsActive = true;

            try
            {
                var newId = await _repo.SaveSupplement(dto);
                return newId > 0 ? Ok(newId, dto.ITransferSupplementId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save supplement"); return Fail("Error saving"); }
        }

        public async Task<bool> ToggleSupplement(long id) { try { return await _repo.DeleteSupplement(id, true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle supplement"); return false; } }
        public async Task<bool> DeleteSupplement(long id) { try { return await _repo.DeleteSupplement(id, false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete supplement"); return false; } }

        // ── Stop Sales ──
        public async Task<List<TransferStopSalesDTO>> GetStopSales(long id, bool onlyActive)
        {
            try { return await _repo.GetStopSales(id, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "StopSales list"); return new List<TransferStopSalesDTO>(); }
        }

        /// <summary>
        /// The null checks come before the comparison, so the order check only ever sees two dates
        /// that are both present.
        /// </summary>
        public async Task<TransferTabSaveResult> SaveStopSales(TransferStopSalesDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            if (dto.FromDate == null || dto.ToDate == null) return Fail("Dates are required");
            // Equal dates pass, so a single-day stop-sale period is accepted, while a To date one
            // day before the From date fails.
            if (dto.ToDate < dto.FromDate) return Fail("To date must be >= From date");
            if (dto.ITransferStopSalesId == 0) dto.IsActive = true;

            try
            {
                var newId = await _repo.SaveStopSales(dto);
                return newId > 0 ? Ok(newId, dto.ITransferStopSalesId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save stop sales"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Same shared-method pattern: true toggles, false deletes, and a return above zero means
        /// success.
        /// </summary>
        public async Task<bool> ToggleStopSales(long id) { try { return await _repo.DeleteStopSales(id, true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteStopSales(long id) { try { return await _repo.DeleteStopSales(id, false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // ── Cancellation ──
        public async Task<List<TransferCancellationDTO>> GetCancellations(long id, bool onlyActive)
        {
            try { return await _repo.GetCancellations(id, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Cancel list"); return new List<TransferCancellationDTO>(); }
        }

        /// <summary>
        /// A rule needs a parent transfer, a non-blank description and a non-negative rate.
        /// </summary>
        public async Task<TransferTabSaveResult> SaveCancellation(TransferCancellationDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            if (string.IsNullOrWhiteSpace(dto.Description)) return Fail("Description is required");
            // A rate of zero passes and no upper bound is checked, so the rate's range is left to
            // the caller.
            if (dto.CancellationRate < 0) return Fail("Rate must be >= 0");
            if (dto.ITransferCancellationId == 0) dto.IsActive = true;

            try
            {
                var newId = await _repo.SaveCancellation(dto);
                return newId > 0 ? Ok(newId, dto.ITransferCancellationId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save cancellation"); return Fail("Error saving"); }
        }

        /// <summary>
        /// Toggle and delete both go through DeleteCancellation and are told apart only by the
        /// boolean.
        /// </summary>
        public async Task<bool> ToggleCancellation(long id) { try { return await _repo.DeleteCancellation(id, true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteCancellation(long id) { try { return await _repo.DeleteCancellation(id, false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // ── Image ──
        public async Task<List<TransferImageDTO>> GetImages(long id)
        {
            // Image listing takes no onlyActive flag, because image records have no active state
            // handled here.
            try { return await _repo.GetImages(id); }
            catch (Exception ex) { _logger.LogError(ex, "Image list"); return new List<TransferImageDTO>(); }
        }

        /// <summary>
        /// An image needs a parent transfer, a name and non-blank image text. No IsActive default
        /// is set, and the message is always "Saved", even when an existing id is sent.
        /// </summary>
        public async Task<TransferTabSaveResult> SaveImage(TransferImageDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Name is required");
            if (string.IsNullOrWhiteSpace(dto.Image)) return Fail("Image is required");

            try
            {
                var newId = await _repo.SaveImage(dto);
                return newId > 0 ? Ok(newId, "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save image"); return Fail("Error saving"); }
        }

        /// <summary>
        /// DeleteImage takes only the id, and images have no toggle.
        /// </summary>
        public async Task<bool> DeleteImage(long id) { try { return await _repo.DeleteImage(id) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete image"); return false; } }

        // ── Waiting Charge ──
        public async Task<List<TransferWaitingChargeDTO>> GetWaitingCharges(long id, bool onlyActive)
        {
            try { return await _repo.GetWaitingCharges(id, onlyActive); }
            catch (Exception ex) { _logger.LogError(ex, "Waiting list"); return new List<TransferWaitingChargeDTO>(); }
        }

        /// <summary>
        /// Waiting charges are defined as minute ranges with a charge for each range.
        /// </summary>
        public async Task<TransferTabSaveResult> SaveWaitingCharge(TransferWaitingChargeDTO dto)
        {
            if (dto.ITransferMasterId <= 0) return Fail("Transfer is required");
            // From 0 to 0 passes, because equal bounds are allowed. From 10 to 5 fails because To
            // is below From, and From -1 fails on its own.
            if (dto.FromMinutes < 0 || dto.ToMinutes < dto.FromMinutes) return Fail("Invalid time range");
            // A charge of zero is accepted; only a negative charge fails.
            if (dto.Charge < 0) return Fail("Charge must be >= 0");
            if (dto.ITransferWaitingChargeId == 0) dto.IsActive = true;

            try
            {
                var newId = await _repo.SaveWaitingCharge(dto);
                return newId > 0 ? Ok(newId, dto.ITransferWaitingChargeId > 0 ? "Updated" : "Saved") : Fail("Save failed");
            }
            catch (Exception ex) { _logger.LogError(ex, "Save waiting charge"); return Fail("Error saving"); }
        }

        /// <summary>
        /// True toggles and false deletes through the shared DeleteWaitingCharge, and a return
        /// above zero means success.
        /// </summary>
        public async Task<bool> ToggleWaitingCharge(long id) { try { return await _repo.DeleteWaitingCharge(id, true) > 0; } catch (Exception ex) { _logger.LogError(ex, "Toggle"); return false; } }
        public async Task<bool> DeleteWaitingCharge(long id) { try { return await _repo.DeleteWaitingCharge(id, false) > 0; } catch (Exception ex) { _logger.LogError(ex, "Delete"); return false; } }

        // ── helpers ──
        private static TransferTabSaveResult Ok(long id, string msg) => new() { Success = true, Id = id, Message = msg };
        /// <summary>
        /// Fail leaves Id unset, so callers should read Success before using Id.
        /// </summary>
        private static TransferTabSaveResult Fail(string msg) => new() { Success = false, Message = msg };
    }
}
