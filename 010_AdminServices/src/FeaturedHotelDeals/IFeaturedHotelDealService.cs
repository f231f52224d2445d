/*
 * Contract for featured hotel deals: reads narrowed by an optional region filter and the caller's
 * IATA branch id, region options, and save, delete and toggle calls sharing one result type.
 */
using Admin.DTO;

namespace Admin.Services.FeaturedHotelDeals;

public interface IFeaturedHotelDealService
{
    Task<List<FeaturedHotelDealDTO>> GetAll(string? regionFilter, int? userIATABranchId);
    Task<FeaturedHotelDealDTO?> GetById(long dealId, int? userIATABranchId);
    Task<List<FeaturedDealsRegionOption>> GetRegions();
    Task<FeaturedHotelDealSaveResult> Save(FeaturedHotelDealSaveRequest req);
    Task<FeaturedHotelDealSaveResult> Delete(long dealId);
    Task<FeaturedHotelDealSaveResult> Toggle(long dealId);
}
