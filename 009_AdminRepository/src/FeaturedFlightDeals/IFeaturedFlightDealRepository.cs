/*
 * Featured flight deal contract: listing and loading narrowed by a comma-separated IATA branch
 * list, region options per transaction type, save, delete and toggle.
 */
using Admin.DTO;
namespace Admin.Repository.FeaturedFlightDeals;
public interface IFeaturedFlightDealRepository
{
    Task<List<FeaturedFlightDealDTO>> GetAll(long dealId, string regionFilter, string iataBranchListCsv);
    Task<FeaturedFlightDealDTO?> GetById(long dealId, string iataBranchListCsv);
    Task<List<FeaturedDealsRegionOption>> GetRegions(int transactionType);
    /// <summary>
    /// Takes the same request type that Save receives.
    /// </summary>
    Task<bool> ExistsForScope(FeaturedFlightDealSaveRequest req);
    Task<bool> Save(FeaturedFlightDealSaveRequest req);
    Task<int> Delete(long dealId);
    Task<int> Toggle(long dealId);
}
