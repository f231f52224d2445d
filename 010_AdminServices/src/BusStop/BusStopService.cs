/*
 * Serves bus stop records and the lookup data a bus stop form needs. Create, read, update, toggle
 * and delete go to the bus stop repository. The country list comes from a separate lookup
 * repository. Every call is wrapped so that an exception is logged and turned into an empty list,
 * null, false or a failed result rather than reaching the caller. Saves are validated and new
 * stops are forced active before the repository sees them.
 */
using Admin.DTO;
using Admin.Repository.BusStop;
using Admin.Repository.Lookup;
using Microsoft.Extensions.Logging;

namespace Admin.Services.BusStop
{
    public class BusStopService : IBusStopService
    {
        private readonly IBusStopRepository _busStopRepository;
        /// <summary>
        /// Used only by GetBootstrapLookups to fetch countries.
        /// </summary>
        private readonly ILookupRepository _lookupRepository;
        private readonly ILogger<BusStopService> _logger;

        public BusStopService(
            IBusStopRepository busStopRepository,
            ILookupRepository lookupRepository,
            ILogger<BusStopService> logger)
        {
            this._busStopRepository = busStopRepository;
            this._lookupRepository = lookupRepository;
            this._logger = logger;
        }

        public async Task<List<BusStopDTO>> GetList(bool onlyActive)
        {
            // Errors are logged and become an empty list, which looks the same as having no stops.
            try { return await this._busStopRepository.GetList(onlyActive); }
            catch (Exception ex) { this._logger.LogError(ex, "Bus stop list failed"); return new List<BusStopDTO>(); }
        }

        public async Task<BusStopDTO?> GetById(long id)
        {
            try { return await this._busStopRepository.GetById(id); }
            catch (Exception ex) { this._logger.LogError(ex, "GetById failed for {Id}", id); return null; }
        }

        public async Task<BusStopSaveResult> Save(SaveBusStopRequest req)
        {
            // City is checked before stop name, so only the first missing field is reported.
            if (string.IsNullOrWhiteSpace(req.BusStopCity)) return new BusStopSaveResult { Success = false, Message = "City is required" };
            if (string.IsNullOrWhiteSpace(req.BusStopName)) return new BusStopSaveResult { Success = false, Message = "Stop name is required" };

            // A BusStopId of 0 means a new stop, which always starts active; existing stops keep
            // the IsActive sent.
            if (req.BusStopId == 0) req.IsActive = true;

            try
            {
                var newId = await this._busStopRepository.Save(req);
                // A repository result of 0 or below is reported as "Save failed"; otherwise the
                // message depends on whether the request carried an id.
                return newId <= 0
                    ? new BusStopSaveResult { Success = false, Message = "Save failed" }
                    : new BusStopSaveResult { Success = true, BusStopId = req.BusStopId, Message = req.BusStopId > 0 ? "Updated" : "Saved" };
            }
            catch (Exception ex)
            {
                this._logger.LogError(ex, "Save bus stop failed");
                return new BusStopSaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Toggle(long id)
        {
            // Toggle and Delete share the repository Delete; the flag tells it which, and a result
            // above zero means success.
            try { return await this._busStopRepository.Delete(id, true) > 0; }
            catch (Exception ex) { this._logger.LogError(ex, "Toggle failed for {Id}", id); return false; }
        }

        public async Task<bool> Delete(long id)
        {
            try { return await this._busStopRepository.Delete(id, false) > 0; }
            catch (Exception ex) { this._logger.LogError(ex, "Delete failed for {Id}", id); return false; }
        }

        /// <summary>
        /// If the country query throws, the error is logged and swallowed, so the caller still gets
        /// a lookups object whose Countries keeps the DTO's own default.
        /// </summary>
        public async Task<BusStopLookupsDTO> GetBootstrapLookups()
        {
            var dto = new BusStopLookupsDTO();
            try { dto.Countries = await this._lookupRepository.GetCountries(); }
            catch (Exception ex) { this._logger.LogError(ex, "Countries lookup failed"); }
            // Returned on both the success and the failure path.
            return dto;
        }
    }
}
