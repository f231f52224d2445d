/*
 * Read-only contract that returns featured flight deals for a given deal id.
 */
using Admin.DTO;
namespace Admin.Repository.FeaturedFlightDealsContent;
public interface IFeaturedFlightDealsContentRepository
{
    Task<List<FeaturedFlightDealDTO>> GetAll(long dealId);
}
