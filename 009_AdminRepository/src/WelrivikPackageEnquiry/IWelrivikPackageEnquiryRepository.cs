/*
 * Lists adviser package enquiries, reads a package's itinerary, and approves or deletes a package
 * by id.
 */
using Admin.DTO;

namespace Admin.Repository.WelrivikPackageEnquiry;

public interface IWelrivikPackageEnquiryRepository
{
    Task<List<WelrivikPackageEnquiryDTO>> GetAll();
    Task<List<WelrivikPackageItineraryDTO>> GetItinerary(long packageId);
    Task<int> Approve(long packageId);
    Task<int> Delete(long packageId);
}
