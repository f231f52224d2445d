/*
 * Contract for the same featured flight deal DTOs and result type as the branch-aware flight deal
 * contract, but its reads take no region or branch argument.
 */
using Admin.DTO;

namespace Admin.Services.FeaturedFlightDealsContent;

public interface IFeaturedFlightDealsContentService
{
    Task<List<FeaturedFlightDealDTO>> GetAll();
    Task<FeaturedFlightDealDTO?> GetById(long dealId);
    Task<FeaturedFlightDealSaveResult> Save(FeaturedFlightDealSaveRequest req);
    Task<FeaturedFlightDealSaveResult> Delete(long dealId);
    Task<FeaturedFlightDealSaveResult> Toggle(long dealId);
}
