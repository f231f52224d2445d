/*
 * Featured sports deal contract limited to listing all, toggling and deleting.
 */
using Admin.DTO;
namespace Admin.Repository.FeaturedSportsDeals;
public interface IFeaturedSportsDealRepository
{
    Task<List<FeaturedSportsDealDTO>> GetAll();
    Task<int> Toggle(long dealId);
    Task<int> Delete(long dealId);
}
