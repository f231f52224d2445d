/*
 * Featured hotel deal contract shaped like the flight one: a list and load narrowed by
 * comma-separated IATA branches, region options, save, delete and toggle.
 */
using Admin.DTO;
namespace Admin.Repository.FeaturedHotelDeals;
public interface IFeaturedHotelDealRepository
{
    Task<List<FeaturedHotelDealDTO>> GetAll(long dealId, string regionFilter, string iataBranchListCsv);
    Task<FeaturedHotelDealDTO?> GetById(long dealId, string iataBranchListCsv);
    Task<List<FeaturedDealsRegionOption>> GetRegions(int transactionType);
    /// <summary>
    /// Checks the same request type that Save receives.
    /// </summary>
    Task<bool> ExistsForScope(FeaturedHotelDealSaveRequest req);
    Task<bool> Save(FeaturedHotelDealSaveRequest req);
    Task<int> Delete(long dealId);
    Task<int> Toggle(long dealId);
}
