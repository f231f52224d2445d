/*
 * Serves the staff screens for featured hotel deals: branch-scoped lists and single reads, region
 * options, and checked save, delete and on/off actions. Reads turn the caller's optional branch id
 * into the string the repository expects, through BranchCsv. Save fills in a default region,
 * checks for a clash on the deal's scope and only then writes. Delete and Toggle guard the id and
 * treat zero affected rows as failure.
 */
namespace Admin.Services.FeaturedHotelDeals;

using Admin.DTO;
using Admin.Repository.FeaturedHotelDeals;
using Admin.Repository.IATABranch;
using Microsoft.Extensions.Logging;

public class FeaturedHotelDealService : IFeaturedHotelDealService
{
    private readonly IFeaturedHotelDealRepository _repo;

    public FeaturedHotelDealService(
        IFeaturedHotelDealRepository featuredHotelDealRepository,
        IIATABranchRepository iataBranchRepository,
        ILogger<FeaturedHotelDealService> logger)
    {
        _repo = featuredHotelDealRepository;
    }

    public async Task<List<FeaturedHotelDealDTO>> GetAll(string regionFilter, int? userIATABranchId)
    {
        var csv = BranchCsv(userIATABranchId);
        // A null region filter becomes "0", and the first argument is always 0 here. The branch
        // string comes from BranchCsv.
        return await _repo.GetAll(0, regionFilter ?? "0", csv);
    }

    public async Task<FeaturedHotelDealDTO> GetById(long dealId, int? userIATABranchId)
    {
        var csv = BranchCsv(userIATABranchId);
        return await _repo.GetById(dealId, csv);
    }

    public async Task<List<FeaturedDealsRegionOption>> GetRegions()
    {
        // Asks only for the hotel deals region type. The flight service passes its own type to the
        // same kind of call.
        return await _repo.GetRegions(FeaturedDealsRegionType.FeaturedHotelDeals);
    }

    public async Task<FeaturedHotelDealSaveResult> Save(FeaturedHotelDealSaveRequest req)
    {
        if (req is null) return new FeaturedHotelDealSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.City)) return new FeaturedHotelDealSaveResult { Success = false, Message = "City is required." };
        if (req.IATABranchId <= 0) return new FeaturedHotelDealSaveResult { Success = false, Message = "Main Branch is required." };
        // A blank Region is replaced on the request itself before the scope check, so
        // ExistsForScope and Save both receive "FeaturedHotelDeals".
        if (string.IsNullOrWhiteSpace(req.Region)) req.Region = "FeaturedHotelDeals";

        // Runs for new and existing ids alike. A true result stops the save before any write.
        var exists = await _repo.ExistsForScope(req);
        if (exists) return new FeaturedHotelDealSaveResult { Success = false, Message = "A deal already exists for this City/Region combination." };

        var ok = await _repo.Save(req);
        if (!ok) return new FeaturedHotelDealSaveResult { Success = false, Message = "Save failed." };
        return new FeaturedHotelDealSaveResult
        {
            Success = true,
            DealID = req.DealID,
            Message = req.DealID > 0 ? "Deal updated." : "Deal created."
        };
    }

    public async Task<FeaturedHotelDealSaveResult> Delete(long dealId)
    {
        if (dealId <= 0) return new FeaturedHotelDealSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(dealId);
        if (rows <= 0) return new FeaturedHotelDealSaveResult { Success = false, Message = "Nothing deleted." };
        return new FeaturedHotelDealSaveResult { Success = true, DealID = dealId, Message = "Deleted." };
    }

    public async Task<FeaturedHotelDealSaveResult> Toggle(long dealId)
    {
        if (dealId <= 0) return new FeaturedHotelDealSaveResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Toggle(dealId);
        if (rows <= 0) return new FeaturedHotelDealSaveResult { Success = false, Message = "Nothing toggled." };
        return new FeaturedHotelDealSaveResult { Success = true, DealID = dealId, Message = "Status toggled." };
    }

    /// <summary>
    /// Null and 0 both map to "0", and any other value is printed as it is. Branch 42 gives "42",
    /// and a negative id such as -3 gives "-3".
    /// </summary>
    private string BranchCsv(int? userIATABranchId) =>
        userIATABranchId is null or 0 ? "0" : userIATABranchId.Value.ToString();
}
