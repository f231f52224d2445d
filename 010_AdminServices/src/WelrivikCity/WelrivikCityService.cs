/*
 * Manages city records, each tied to an airport and a country. Lists, single reads, toggles and
 * deletes go straight to the repository. Any exception is logged and replaced by an empty list,
 * null or false. Save checks the request field by field, fills in a display name, marks new cities
 * active and maps the repository's result to a success or error result. AirportsByCity searches
 * airports for a city name and treats a blank name as having no matches.
 */
using Admin.DTO;
using Admin.Repository.WelrivikCity;
using Microsoft.Extensions.Logging;

namespace Admin.Services.WelrivikCity
{
    public class WelrivikCityService : IWelrivikCityService
    {
        private readonly IWelrivikCityRepository _repository;
        private readonly ILogger<WelrivikCityService> _logger;

        public WelrivikCityService(IWelrivikCityRepository repository, ILogger<WelrivikCityService> logger)
        {
            this._repository = repository;
            this._logger = logger;
        }

        public async Task<List<WelrivikCityDTO>> GetList(bool onlyActive, long currentUserId)
        {
            try { return await this._repository.GetList(onlyActive); }
            catch (Exception ex)
            {
                this._logger.LogError(ex, "Welrivik City list failed");
                return new List<WelrivikCityDTO>();
            }
        }

        public async Task<WelrivikCityDTO?> GetById(long id, long currentUserId)
        {
            try { return await this._repository.GetById(id); }
            catch (Exception ex)
            {
                this._logger.LogError(ex, "Welrivik City getById failed for {Id}", id);
                // Null here covers both a failed query and whatever the repository returns for an
                // unknown id.
                return null;
            }
        }

        public async Task<WelrivikCitySaveResult> Save(SaveWelrivikCityRequest req, long currentUserId)
        {
            // The null check comes first so the field checks below never read from a null request.
            if (req is null) return new WelrivikCitySaveResult { Success = false, Message = "Request is required." };
            // Checks run in the order city, airport, country, and only the first blank one is
            // reported.
            if (string.IsNullOrWhiteSpace(req.CityName)) return new WelrivikCitySaveResult { Success = false, Message = "City is required." };
            if (string.IsNullOrWhiteSpace(req.Airport)) return new WelrivikCitySaveResult { Success = false, Message = "Airport is required." };
            if (string.IsNullOrWhiteSpace(req.CountryName)) return new WelrivikCitySaveResult { Success = false, Message = "Country is required." };

            // A blank display name falls back to the city name: CityName "Lyon" with DisplayName "
            // " is saved with DisplayName "Lyon". Validation has already ensured CityName is not
            // blank.
            if (string.IsNullOrWhiteSpace(req.DisplayName)) req.DisplayName = req.CityName;

            // An Id of 0 marks a new city, which always starts active.
            if (req.Id == 0) req.IsActive = true;

            try
            {
                var newId = await this._repository.Save(req);
                // Zero or a negative result is "Save failed"; otherwise "Updated" if the request
                // had an id, else "Saved".
                return newId <= 0
                    ? new WelrivikCitySaveResult { Success = false, Message = "Save failed" }
                    : new WelrivikCitySaveResult { Success = true, Id = req.Id, Message = req.Id > 0 ? "Updated" : "Saved" };
            }
            catch (Exception ex)
            {
                this._logger.LogError(ex, "Save Welrivik City failed");
                return new WelrivikCitySaveResult { Success = false, Message = "Error occurred while saving" };
            }
        }

        public async Task<bool> Toggle(long id, long currentUserId)
        {
            // Both Toggle and Delete go through the repository Delete; the boolean distinguishes
            // them, and a result above zero counts as done.
            try { return await this._repository.Delete(id, true) > 0; }
            catch (Exception ex) { this._logger.LogError(ex, "Toggle Welrivik City failed for {Id}", id); return false; }
        }

        public async Task<bool> Delete(long id, long currentUserId)
        {
            try { return await this._repository.Delete(id, false) > 0; }
            catch (Exception ex) { this._logger.LogError(ex, "Delete Welrivik City failed for {Id}", id); return false; }
        }

        public async Task<List<AirportByCityDTO>> AirportsByCity(string city, long currentUserId)
        {
            // A blank city returns an empty list without calling the repository.
            if (string.IsNullOrWhiteSpace(city)) return new List<AirportByCityDTO>();
            try { return await this._repository.AirportsByCity(city); }
            catch (Exception ex)
            {
                // The city value is logged with the error so the failing search can be traced.
                this._logger.LogError(ex, "AirportsByCity failed for City={City}", city);
                return new List<AirportByCityDTO>();
            }
        }
    }
}
