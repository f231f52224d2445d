/*
 * Lists and deletes special offer enquiries through the injected repository.
 */
using Admin.DTO;
using Admin.Repository.SpecialOfferEnquiry;


namespace Admin.Services.SpecialOfferEnquiry
{
    public class SpecialOfferEnquiryService : ISpecialOfferEnquiryService
    {
        private readonly ISpecialOfferEnquiryRepository repo;

        public SpecialOfferEnquiryService(ISpecialOfferEnquiryRepository repository)
        {
            repo = repository;
        }

        public async Task<List<SpecialOfferEnquiryDTO>> GetAll(DateTime? validFrom, DateTime? validTo)
        {
            // Missing bounds default to ten years either side of the current local time, whereas
            // the package enquiry service uses UTC for the same defaults.
            DateTime from = validFrom ?? DateTime.Now.AddYears(-10);
            DateTime to = validTo ?? DateTime.Now.AddYears(10);
            return await repo.GetAll(from, to);
        }

        public async Task<SpecialOfferEnquiryActionResult> Delete(long idEnquiry)
        {
            // Ids of zero or less are refused without a repository call.
            if (idEnquiry <= 0)
            {
                return new SpecialOfferEnquiryActionResult { Success = false, Message = "Invalid id." };
            }
            int rows = await repo.Delete(idEnquiry);
            // A successful result carries only the message; the deleted id is not copied into it.
            return rows <= 0
                ? new SpecialOfferEnquiryActionResult { Success = false, Message = "Nothing deleted." }
                : new SpecialOfferEnquiryActionResult { Success = true, Message = "Deleted." };
        }
    }
}
