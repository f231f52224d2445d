/*
 * Manages hotel cross-selling entries through IFlightHotelCrossSellingRepository. Staff can list
 * them, read one with its details, search hotels by city code, save, toggle and delete. Save
 * checks country, city and hotel before making a single repository call. Toggle and Delete guard
 * the id and map the affected-row count to a result. None of the results carry an id, only a
 * success flag and a message.
 */
using Admin.DTO;
using Admin.Repository.FlightHotelCrossSelling;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.FlightHotelCrossSelling
{
    public class FlightHotelCrossSellingService : IFlightHotelCrossSellingService
    {
        private readonly IFlightHotelCrossSellingRepository _repository;

        public FlightHotelCrossSellingService(
            IFlightHotelCrossSellingRepository repository,
            ILogger<FlightHotelCrossSellingService> logger)
        {
            _repository = repository;
        }

        public async Task<List<FlightHotelCrossSellingDTO>> GetAll()
        {
            return await _repository.GetAll();
        }

        public async Task<FlightHotelCrossSellingDetailDTO> GetById(int id)
        {
            return await _repository.GetById(id);
        }

        /// <summary>
        /// cityCode is a string here and is passed to the repository as given, without any checks
        /// in this method.
        /// </summary>
        public async Task<List<CrossSellingHotelOption>> SearchHotels(string cityCode)
        {
            return await _repository.SearchHotels(cityCode);
        }

        /// <summary>
        /// Checks stop at the first failure, in the order request, CountryCode, CityCode, HotelId.
        /// </summary>
        public async Task<FlightHotelCrossSellingSaveResult> Save(FlightHotelCrossSellingSaveRequest req)
        {
            if (req == null)
                return new FlightHotelCrossSellingSaveResult { Success = false, Message = "Request is required." };

            if (string.IsNullOrWhiteSpace(req.CountryCode))
                return new FlightHotelCrossSellingSaveResult { Success = false, Message = "Country is required." };

            // CityCode is numeric on the request, and any value of 0 or less is treated as
            // missing.
            if (req.CityCode <= 0)
                return new FlightHotelCrossSellingSaveResult { Success = false, Message = "City is required." };

            // Only blankness of HotelId is checked here. Its content goes to the repository as
            // given.
            if (string.IsNullOrWhiteSpace(req.HotelId))
                return new FlightHotelCrossSellingSaveResult { Success = false, Message = "At least one Hotel is required." };

            bool ok = await _repository.Save(req);

            // The repository's bool alone decides the outcome, and no id comes back for a new
            // entry.
            return ok
                ? new FlightHotelCrossSellingSaveResult { Success = true, Message = "Saved." }
                : new FlightHotelCrossSellingSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<FlightHotelCrossSellingSaveResult> Toggle(int id)
        {
            if (id <= 0)
                return new FlightHotelCrossSellingSaveResult { Success = false, Message = "Invalid id." };

            // Success needs at least one changed row. The result does not say which way the status
            // moved.
            int affected = await _repository.Toggle(id);
            return affected > 0
                ? new FlightHotelCrossSellingSaveResult { Success = true, Message = "Status toggled." }
                : new FlightHotelCrossSellingSaveResult { Success = false, Message = "Nothing toggled." };
        }

        public async Task<FlightHotelCrossSellingSaveResult> Delete(int id)
        {
            if (id <= 0)
                return new FlightHotelCrossSellingSaveResult { Success = false, Message = "Invalid id." };

            // Ids of 0 or less never reach the repository, and 0 affected rows reports "Nothing
            // deleted.".
            int affected = await _repository.Delete(id);
            return affected > 0
                ? new FlightHotelCrossSellingSaveResult { Success = true, Message = "Deleted." }
                : new FlightHotelCrossSellingSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
