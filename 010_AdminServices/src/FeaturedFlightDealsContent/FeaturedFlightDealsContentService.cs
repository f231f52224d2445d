/*
 * Manages flight deals shown as content. Reads come from the content repository, while save,
 * delete and on/off go through the flight deal repository. Save checks fields like the flight deal
 * service, but it marks every saved request with Iscms = true and skips both the scope-clash check
 * and the LowestPriceFlight rule. A single read reuses the list call with an id, so both kinds of
 * read share one repository method.
 */
namespace Admin.Services.FeaturedFlightDealsContent;

using Admin.DTO;
using Admin.Repository.FeaturedFlightDealsContent;
using Admin.Repository.FeaturedFlightDeals;

public class FeaturedFlightDealsContentService : IFeaturedFlightDealsContentService
{
    private readonly IFeaturedFlightDealsContentRepository _contentRepo;
    private readonly IFeaturedFlightDealRepository _dealRepo;

    public FeaturedFlightDealsContentService(
        IFeaturedFlightDealsContentRepository featuredFlightDealsContentRepository,
        IFeaturedFlightDealRepository featuredFlightDealRepository)
    {
        _contentRepo = featuredFlightDealsContentRepository;
        _dealRepo = featuredFlightDealRepository;
    }

    public async Task<List<FeaturedFlightDealDTO>> GetAll()
    {
        // Passing 0 asks for the full list. GetById passes a real id to the same call.
        return await _contentRepo.GetAll(0);
    }

    public async Task<FeaturedFlightDealDTO> GetById(long dealId)
    {
        // Ids of zero or below return null without any repository call, so callers must handle
        // null here as well as for an id that matches nothing.
        if (dealId <= 0) return null;
        var all = await _contentRepo.GetAll(dealId);
        // Takes the first row of the filtered list, or returns null when the list is empty.
        return all.FirstOrDefault();
    }

    public async Task<FeaturedFlightDealSaveResult> Save(FeaturedFlightDealSaveRequest req)
    {
        if (req is null) return new FeaturedFlightDealSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.Source)) return new FeaturedFlightDealSaveResult { Success = false, Message = "Source is required." };
        if (string.IsNullOrWhiteSpace(req.Destination)) return new FeaturedFlightDealSaveResult { Success = false, Message = "Destination is required." };
        if (req.IATABranchId <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Main Branch is required." };

        // Set after the field checks pass and before the region default, so every request this
        // service saves is flagged, edits included.
        req.Iscms = true;
        if (string.IsNullOrWhiteSpace(req.Region)) req.Region = "FeauturedFlightDeals";

        var ok = await _dealRepo.Save(req);
        if (!ok) return new FeaturedFlightDealSaveResult { Success = false, Message = "Save failed." };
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
        var rows = await _dealRepo.Delete(dealId);
        if (rows <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Nothing deleted." };
        return new FeaturedFlightDealSaveResult { Success = true, DealID = dealId, Message = "Deleted." };
    }

    public async Task<FeaturedFlightDealSaveResult> Toggle(long dealId)
    {
        if (dealId <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _dealRepo.Toggle(dealId);
        if (rows <= 0) return new FeaturedFlightDealSaveResult { Success = false, Message = "Nothing toggled." };
        return new FeaturedFlightDealSaveResult { Success = true, DealID = dealId, Message = "Status toggled." };
    }
}
