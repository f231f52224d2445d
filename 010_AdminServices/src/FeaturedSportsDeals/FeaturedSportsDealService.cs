/*
 * Passes staff actions on featured sports deals to the repository and turns the affected-row count
 * into a result with a message. Listing goes straight through. Toggle and Delete reject ids of
 * zero or below before any repository call, and they report failure when the repository says no
 * rows changed.
 */
namespace Admin.Services.FeaturedSportsDeals;

using Admin.DTO;
using Admin.Repository.FeaturedSportsDeals;

public class FeaturedSportsDealService : IFeaturedSportsDealService
{
    /// <summary>
    /// Set once in the constructor and used by every method, so all reads and writes go through
    /// this one repository.
    /// </summary>
    private readonly IFeaturedSportsDealRepository _repo;

    public FeaturedSportsDealService(IFeaturedSportsDealRepository repository)
    {
        _repo = repository;
    }

    public async Task<List<FeaturedSportsDealDTO>> GetAll()
    {
        return await _repo.GetAll();
    }

    public async Task<FeaturedSportsDealActionResult> Toggle(long dealId)
    {
        if (dealId <= 0) return new FeaturedSportsDealActionResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Toggle(dealId);
        if (rows <= 0) return new FeaturedSportsDealActionResult { Success = false, Message = "Nothing toggled." };
        return new FeaturedSportsDealActionResult { Success = true, DealId = dealId, Message = "Status toggled." };
    }

    public async Task<FeaturedSportsDealActionResult> Delete(long dealId)
    {
        if (dealId <= 0) return new FeaturedSportsDealActionResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(dealId);
        if (rows <= 0) return new FeaturedSportsDealActionResult { Success = false, Message = "Nothing deleted." };
        return new FeaturedSportsDealActionResult { Success = true, DealId = dealId, Message = "Deleted." };
    }
}
