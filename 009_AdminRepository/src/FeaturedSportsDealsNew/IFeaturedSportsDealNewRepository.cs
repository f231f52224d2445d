/*
 * Featured sports deal contract with full editing: list, load, a scope-existence check on a save
 * request, save, delete and toggle.
 */
using Admin.DTO;
namespace Admin.Repository.FeaturedSportsDealsNew;
public interface IFeaturedSportsDealNewRepository
{
    Task<List<FeaturedSportsDealNewDTO>> GetAll();
    Task<FeaturedSportsDealNewDTO?> GetById(long dealId);
    Task<bool> ExistsForScope(FeaturedSportsDealNewSaveRequest req);
    Task<bool> Save(FeaturedSportsDealNewSaveRequest req);
    Task<int> Delete(long dealId);
    Task<int> Toggle(long dealId);
}
