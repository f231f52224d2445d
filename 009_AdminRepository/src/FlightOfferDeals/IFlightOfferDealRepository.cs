/*
 * Flight offer deal contract: a list by an optional subDomineId, load, delete, and separate header
 * and detail saves.
 */
using Admin.DTO;
namespace Admin.Repository.FlightOfferDeals;
public interface IFlightOfferDealRepository
{
    Task<List<FlightOfferDealDTO>> GetAll(int? subDomineId);
    Task<FlightOfferDealDTO?> GetById(int dealId);
    Task<long> SaveHeader(FlightOfferDealSaveRequest req);
    /// <summary>
    /// Takes the deal id as a long, the type SaveHeader returns, while GetById and Delete use int
    /// ids.
    /// </summary>
    Task<long> SaveDetail(long dealId, FlightOfferDealSaveDetail detail, string status);
    Task<int> Delete(int dealId);
}
