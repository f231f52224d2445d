/*
 * Serves the staff screens for featured flight deals in the same shape as the hotel service:
 * branch-scoped reads through BranchCsv, region options for the flight type, and checked save,
 * delete and on/off actions. Save checks Source, Destination and branch in that order. It then
 * fills in a default region, forces the search type for one region and checks for a scope clash
 * before it writes. Delete and Toggle guard the id and treat zero affected rows as failure.
 */
namespace Admin.Services.FeaturedFlightDeals;

using Admin.DTO;
using Admin.Repository.FeaturedFlightDeals;
using Admin.Repository.IATABranch;
using Microsoft.Extensions.Logging;

public class FeaturedFlightDealService : IFeaturedFlightDealService
{
    private readonly IFeaturedFlightDealRepository _repo;

    public FeaturedFlightDealService(
        IFeaturedFlightDealRepository featuredFlightDealRepository,
        IIATABranchRepository iataBranchRepository,
        ILogger<FeaturedFlightDealService> logger)
    {
        _repo = featuredFlightDealRepository;
    }

    public async Task<List<FeaturedFlightDealDTO>> GetAll(string regionFilter, int? userIATABranchId)
    {
        var csv = BranchCsv(userIATABranchId);
        return await _repo.GetAll(0, regionFilter ?? "0", csv);
    }

    public async Task<FeaturedFlightDealDTO> GetById(long dealId, int? userIATABranchId)
    {
        var csv = BranchCsv(userIATABranchId);
        return await _repo.GetById(dealId, csv);
    }

    public async Task<List<FeaturedDealsRegionOption>> GetRegions()
    {
        return await _repo.GetRegions(FeaturedDealsRegionType.FeatureFlightDeals);
    }

    public async Task<FeaturedFlightDealSaveResult> Save(FeaturedFlightDealSaveRequest req)
    {
        if (req is null) return new FeaturedFlightDealSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.Source)) return new FeaturedFlightDealSaveResult { Success = false, Message = "Source is required." };
        if (string.IsNullOrWhiteSpace(req.Destination)) return new FeaturedFlightDealSaveResult { Success = false, Message = "Destination is required." };
        if (req.IATABranchId <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Main Branch is required." };
        // The default is written onto the request before the region comparison below, so a blank
        // Region never counts as LowestPriceFlight.
        if (string.IsNullOrWhiteSpace(req.Region)) req.Region = "FeauturedFlightDeals";

        // The comparison ignores case, so "lowestpriceflight" also matches. For that region
        // SearchType is overwritten with "RoundTrip" whatever the caller sent, and the scope check
        // and Save receive the overwritten value.
        if (string.Equals(req.Region, "LowestPriceFlight", StringComparison.OrdinalIgnoreCase))
            req.SearchType = "RoundTrip";

        // Runs for both new and existing ids. A true result stops the save with no write.
        var exists = await _repo.ExistsForScope(req);
        if (exists) return new FeaturedFlightDealSaveResult { Success = false, Message = "A deal already exists for this Source/Destination combination." };

        var ok = await _repo.Save(req);
        if (!ok) return new FeaturedFlightDealSaveResult { Success = false, Message = "Save failed." };
        // The update or create wording follows DealID as read after Save returns: 12 gives "Deal
        // updated." and 0 gives "Deal created.".
        return new FeaturedFlightDealSaveResult
        {
            Success = true,
            DealID = req.DealID,
            Message = req.DealID > 0 ? "Deal updated." : "Deal created."
        };
    }

    public async Task<FeaturedFlightDealSaveResult> Delete(long dealId)
    {
        if (dealId <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(dealId);
        if (rows <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Nothing deleted." };
        return new FeaturedFlightDealSaveResult { Success = true, DealID = dealId, Message = "Deleted." };
    }

    public async Task<FeaturedFlightDealSaveResult> Toggle(long dealId)
    {
        if (dealId <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Toggle(dealId);
        if (rows <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Nothing toggled." };
        return new FeaturedFlightDealSaveResult { Success = true, DealID = dealId, Message = "Status toggled." };
    }

    /// <summary>
    /// Null or 0 yields "0", and any other value prints as its digits, so 7 becomes "7".
    /// </summary>
    private string BranchCsv(int? userIATABranchId) =>
        userIATABranchId is null or 0 ? "0" : userIATABranchId.Value.ToString();
}
