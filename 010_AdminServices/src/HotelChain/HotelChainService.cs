/*
 * Wraps the hotel chain repository so that every read, save, toggle and delete gives back a plain
 * value instead of throwing. Each method forwards to the repository inside a try block. On any
 * exception it logs the error and returns an empty list, null, false or a failed result. Save
 * first checks the request and marks new chains active before passing it on.
 */
using Admin.DTO;
using Admin.Repository.HotelChain;
using Microsoft.Extensions.Logging;

namespace Admin.Services.HotelChain
{
    public class HotelChainService : IHotelChainService
    {
        /// <summary>
        /// The only data source; every read and write goes through it.
        /// </summary>
        private readonly IHotelChainRepository _repository;
        private readonly ILogger<HotelChainService> _logger;

        public HotelChainService(IHotelChainRepository repository, ILogger<HotelChainService> logger)
        {
            this._repository = repository;
            this._logger = logger;
        }

        public async Task<List<HotelChainDTO>> GetList(bool onlyActive)
        {
            try
            {
                return await this._repository.GetList(onlyActive);
            }
            catch (Exception ex)
            {
                // A failed query also yields an empty list, so a caller cannot tell it apart from
                // having no chains; only the log records the error.
                this._logger.LogError(ex, $"Hotel chain list failed");
                return new List<HotelChainDTO>();
            }
        }

        public async Task<HotelChainDTO?> GetById(long id)
        {
            try
            {
                return await this._repository.GetById(id);
            }
            catch (Exception ex)
            {
                this._logger.LogError(ex, "Hotel chain getById failed for {Id}", id);
                return null;
            }
        }

        public async Task<HotelChainSaveResult> Save(SaveHotelChainRequest req)
        {
            // Name is checked before code, so a request missing both reports only "Name is
            // required".
            if (string.IsNullOrWhiteSpace(req.HotelChainName)) return new HotelChainSaveResult { Success = false, Message = "Name is required" };
            if (string.IsNullOrWhiteSpace(req.HotelChainCode)) return new HotelChainSaveResult { Success = false, Message = "Code is required" };

            // An id of 0 marks a new chain, which always starts active whatever the caller sent;
            // updates keep the IsActive value given.
            if (req.HotelChainMasterId == 0) req.IsActive = true;

            try
            {
                var newId = await this._repository.Save(req);
                // A repository result of zero or below means nothing was written. The message is
                // chosen from the request id: "Saved" when it was 0, "Updated" when one was
                // supplied.
                return newId <= 0
                    ? new HotelChainSaveResult { Success = false, Message = "Save failed" }
                    : new HotelChainSaveResult { Success = true, HotelChainMasterId = req.HotelChainMasterId, Message = req.HotelChainMasterId > 0 ? "Updated" : "Saved" };
            }
            catch (Exception ex)
            {
                this._logger.LogError(ex, $"Save hotel chain failed");
                return new HotelChainSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Toggle(long id)
        {
            // Toggle and Delete call the same repository Delete; only the boolean flag differs,
            // and any result above zero counts as success.
            try { return await this._repository.Delete(id, true) > 0; }
            catch (Exception ex) { this._logger.LogError(ex, "Toggle hotel chain failed for {Id}", id); return false; }
        }

        public async Task<bool> Delete(long id)
        {
            try { return await this._repository.Delete(id, false) > 0; }
            catch (Exception ex) { this._logger.LogError(ex, "Delete hotel chain failed for {Id}", id); return false; }
        }
    }
}
