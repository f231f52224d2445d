/*
 * Contract for featured sports deals limited to listing, toggling and deleting; it offers no save
 * or lookup by id.
 */
using Admin.DTO;

namespace Admin.Services.FeaturedSportsDeals;

public interface IFeaturedSportsDealService
{
    Task<List<FeaturedSportsDealDTO>> GetAll();
    Task<FeaturedSportsDealActionResult> Toggle(long dealId);
    Task<FeaturedSportsDealActionResult> Delete(long dealId);
}
