/*
 * Validates and forwards create, edit, delete and on/off actions for the newer featured sports
 * deals store. Save checks the request in a fixed order (null, branch, Entity, Location) and stops
 * at the first failure. It then asks the repository whether a deal already covers the same scope,
 * and writes only when that check also passes. Delete and Toggle share one pattern: guard the id,
 * then check the row count. All results use the same save-result type.
 */
namespace Admin.Services.FeaturedSportsDealsNew;

using Admin.DTO;
using Admin.Repository.FeaturedSportsDealsNew;

public class FeaturedSportsDealNewService : IFeaturedSportsDealNewService
{
    private readonly IFeaturedSportsDealNewRepository _repo;

    public FeaturedSportsDealNewService(IFeaturedSportsDealNewRepository repository)
    {
        _repo = repository;
    }

    public async Task<List<FeaturedSportsDealNewDTO>> GetAll()
    {
        return await _repo.GetAll();
    }

    public async Task<FeaturedSportsDealNewDTO> GetById(long dealId)
    {
        return await _repo.GetById(dealId);
    }

    public async Task<FeaturedSportsDealNewSaveResult> Save(FeaturedSportsDealNewSaveRequest req)
    {
        if (req is null) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Request is required." };
        if (req.IATABranchId <= 0) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Main Branch is required." };
        if (string.IsNullOrWhiteSpace(req.Entity)) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Team / Match is required." };
        if (string.IsNullOrWhiteSpace(req.Location)) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Location is required." };

        // This check runs before every save, whatever DealId holds, so an edit can be refused here
        // as well as a create. No write happens when it returns true.
        var exists = await _repo.ExistsForScope(req);
        if (exists) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "A deal already exists for this Entity/Location/window." };

        var ok = await _repo.Save(req);
        if (!ok) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Save failed." };
        // The message follows DealId as it stands on the request after Save returns: 5 gives "Deal
        // updated." and 0 gives "Deal created.".
        return new FeaturedSportsDealNewSaveResult
        {
            Success = true,
            DealId = req.DealId,
            Message = req.DealId > 0 ? "Deal updated." : "Deal created."
        };
    }

    public async Task<FeaturedSportsDealNewSaveResult> Delete(long dealId)
    {
        if (dealId <= 0) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Invalid id." };
        // A count of zero or fewer means the id matched nothing, so the method reports failure
        // rather than a silent success.
        var rows = await _repo.Delete(dealId);
        if (rows <= 0) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Nothing deleted." };
        return new FeaturedSportsDealNewSaveResult { Success = true, DealId = dealId, Message = "Deleted." };
    }

    public async Task<FeaturedSportsDealNewSaveResult> Toggle(long dealId)
    {
        if (dealId <= 0) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Toggle(dealId);
        if (rows <= 0) return new FeaturedSportsDealNewSaveResult { Success = false, Message = "Nothing toggled." };
        return new FeaturedSportsDealNewSaveResult { Success = true, DealId = dealId, Message = "Status toggled." };
    }
}
