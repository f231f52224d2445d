/*
 * Lists agent package enquiries and their itineraries straight from the injected repository, and
 * wraps approve and delete calls in id checks and result objects. Approve and Delete both refuse
 * ids of 0 or below without a repository call, and both treat any positive row count as success.
 */
using Admin.DTO;
using Admin.Repository.WelrivikPackageEnquiry;

namespace Admin.Services.WelrivikPackageEnquiry;

public class WelrivikPackageEnquiryService : IWelrivikPackageEnquiryService
{
    private readonly IWelrivikPackageEnquiryRepository _repository;

    public WelrivikPackageEnquiryService(IWelrivikPackageEnquiryRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<WelrivikPackageEnquiryDTO>> GetAll()
    {
        return await _repository.GetAll();
    }

    /// <summary>
    /// The package id is passed through unchecked here, unlike in Approve and Delete.
    /// </summary>
    public async Task<List<WelrivikPackageItineraryDTO>> GetItinerary(long packageId)
    {
        return await _repository.GetItinerary(packageId);
    }

    public async Task<WelrivikPackageEnquiryActionResult> Approve(long packageId)
    {
        if (packageId <= 0)
            return new WelrivikPackageEnquiryActionResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.Approve(packageId);
        // Only a successful result carries PackageId, so a failed approve leaves it at its
        // default.
        return rows > 0
            ? new WelrivikPackageEnquiryActionResult { Success = true, PackageId = packageId, Message = "Approved." }
            : new WelrivikPackageEnquiryActionResult { Success = false, Message = "Approve failed." };
    }

    public async Task<WelrivikPackageEnquiryActionResult> Delete(long packageId)
    {
        if (packageId <= 0)
            return new WelrivikPackageEnquiryActionResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.Delete(packageId);
        return rows > 0
            ? new WelrivikPackageEnquiryActionResult { Success = true, PackageId = packageId, Message = "Deleted." }
            : new WelrivikPackageEnquiryActionResult { Success = false, Message = "Nothing deleted." };
    }
}
