/*
 * Contract for featured flight deals: reads narrowed by an optional region filter and the caller's
 * IATA branch id, region options, and save, delete and toggle calls sharing one result type.
 */
using Admin.DTO;

namespace Admin.Services.FeaturedFlightDeals;

public interface IFeaturedFlightDealService
{
    Task<List<FeaturedFlightDealDTO>> GetAll(string? regionFilter, int? userIATABranchId);
    Task<FeaturedFlightDealDTO?> GetById(long dealId, int? userIATABranchId);
    Task<List<FeaturedDealsRegionOption>> GetRegions();
    Task<FeaturedFlightDealSaveResult> Save(FeaturedFlightDealSaveRequest req);
    Task<FeaturedFlightDealSaveResult> Delete(long dealId);
    Task<FeaturedFlightDealSaveResult> Toggle(long dealId);
}
