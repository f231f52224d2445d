/*
 * Contract for flight offer deals keyed by int id; listing takes an optional subDomineId, and save
 * and delete share one result type.
 */
using Admin.DTO;

namespace Admin.Services.FlightOfferDeals;

public interface IFlightOfferDealService
{
    Task<List<FlightOfferDealDTO>> GetAll(int? subDomineId);
    Task<FlightOfferDealDTO?> GetById(int dealId);
    Task<FlightOfferDealSaveResult> Save(FlightOfferDealSaveRequest req);
    Task<FlightOfferDealSaveResult> Delete(int dealId);
}
