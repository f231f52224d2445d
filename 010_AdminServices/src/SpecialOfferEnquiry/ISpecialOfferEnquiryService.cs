/*
 * Contract for special offer enquiries. Enquiries are listed within an optional validity window
 * and deleted by a long id.
 */
using Admin.DTO;

namespace Admin.Services.SpecialOfferEnquiry;

public interface ISpecialOfferEnquiryService
{
    Task<List<SpecialOfferEnquiryDTO>> GetAll(DateTime? validFrom, DateTime? validTo);
    Task<SpecialOfferEnquiryActionResult> Delete(long idEnquiry);
}
