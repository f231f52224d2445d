/*
 * Contract for FeaturedSportsDealNew records, which, unlike the other sports deal contract, also
 * offers lookup by id and save alongside delete and toggle.
 */
using Admin.DTO;

namespace Admin.Services.FeaturedSportsDealsNew;

public interface IFeaturedSportsDealNewService
{
    Task<List<FeaturedSportsDealNewDTO>> GetAll();
    Task<FeaturedSportsDealNewDTO?> GetById(long dealId);
    Task<FeaturedSportsDealNewSaveResult> Save(FeaturedSportsDealNewSaveRequest req);
    Task<FeaturedSportsDealNewSaveResult> Delete(long dealId);
    Task<FeaturedSportsDealNewSaveResult> Toggle(long dealId);
}
