/*
 * Lists package enquiries, reads a package's itinerary rows, and approves or deletes a package by
 * its long id.
 */
using Admin.DTO;

namespace Admin.Services.WelrivikPackageEnquiry;

public interface IWelrivikPackageEnquiryService
{
    Task<List<WelrivikPackageEnquiryDTO>> GetAll();
    Task<List<WelrivikPackageItineraryDTO>> GetItinerary(long packageId);
    Task<WelrivikPackageEnquiryActionResult> Approve(long packageId);
    Task<WelrivikPackageEnquiryActionResult> Delete(long packageId);
}
