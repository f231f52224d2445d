/*
 * Validates and saves flight deals, each made of a header and one or more flight legs, and lists,
 * reads and deletes them through IFlightOfferDealRepository. Save writes the header first to get
 * the deal id. It then writes each leg against that id with a shared status and counts the legs
 * that saved. Failure is reported only when the header fails or every leg fails, and a warning is
 * logged in the second case. Partial leg success still counts as success.
 */
using Admin.DTO;
using Admin.Repository.FlightOfferDeals;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.FlightOfferDeals
{
    public class FlightOfferDealService : IFlightOfferDealService
    {
        private readonly IFlightOfferDealRepository _repository;
        private readonly ILogger<FlightOfferDealService> _logger;

        public FlightOfferDealService(IFlightOfferDealRepository repository, ILogger<FlightOfferDealService> logger)
        {
            _repository = repository;
            _logger = logger;
        }

        /// <summary>
        /// subDomineId may be null and is passed on as is.
        /// </summary>
        public async Task<List<FlightOfferDealDTO>> GetAll(int? subDomineId)
        {
            return await _repository.GetAll(subDomineId);
        }

        public async Task<FlightOfferDealDTO> GetById(int dealId)
        {
            return await _repository.GetById(dealId);
        }

        /// <summary>
        /// Saves the header, then each leg as a detail row.
        /// Fails when the header is not saved or no leg row succeeds.
        /// </summary>
        public async Task<FlightOfferDealSaveResult> Save(FlightOfferDealSaveRequest req)
        {
            if (req == null)
            {
                return new FlightOfferDealSaveResult
                {
                    Success = false,
                    Message = "Request is required."
                };
            }

            if (string.IsNullOrWhiteSpace(req.DealTitle))
            {
                return new FlightOfferDealSaveResult
                {
                    Success = false,
                    Message = "Deal Title is required."
                };
            }

            // A null or empty Details list is rejected before the header is written, so no header
            // is saved without at least one leg to follow.
            if (req.Details == null || req.Details.Count == 0)
            {
                return new FlightOfferDealSaveResult
                {
                    Success = false,
                    Message = "At least one Flight leg is required."
                };
            }

            // 1. Header
            long dealId = await _repository.SaveHeader(req);
            // Legs cannot be saved without a positive deal id, so a header result of 0 or less
            // ends the save here.
            if (dealId <= 0)
            {
                return new FlightOfferDealSaveResult
                {
                    Success = false,
                    Message = "Header save failed."
                };
            }

            // 2. Detail rows; status carries through to every detail row.
            string status = req.Status ?? "singledestination";
            // Counts legs whose SaveDetail returned a non-zero id. With 3 legs where one returns
            // 0, detailsOk ends at 2 and the save still succeeds.
            int detailsOk = 0;
            foreach (var d in req.Details)
            {
                // Legs are saved one at a time in list order, and each is awaited before the next
                // starts.
                long id = await _repository.SaveDetail(dealId, d, status);
                if (id != 0) detailsOk++;
            }

            // The header is already stored at this point, so the failure result still returns
            // DealId to the caller.
            if (detailsOk == 0)
            {
                _logger.LogWarning("Header saved but no details persisted for DealId={DealId}", dealId);
                return new FlightOfferDealSaveResult
                {
                    Success = false,
                    DealId = dealId,
                    Message = "Saved header, but no leg rows succeeded."
                };
            }

            // The message uses the request's DealId, not the returned one: a request with DealId 0
            // that saved as 15 reports "Created." with DealId 15.
            return new FlightOfferDealSaveResult
            {
                Success = true,
                DealId = dealId,
                Message = req.DealId > 0 ? "Updated." : "Created."
            };
        }

        public async Task<FlightOfferDealSaveResult> Delete(int dealId)
        {
            // Ids of 0 or less fail without a repository call, and 0 affected rows reports
            // "Nothing deleted.".
            if (dealId <= 0)
                return new FlightOfferDealSaveResult { Success = false, Message = "Invalid id." };

            int affected = await _repository.Delete(dealId);
            return affected > 0
                ? new FlightOfferDealSaveResult { Success = true, DealId = dealId, Message = "Deleted." }
                : new FlightOfferDealSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
