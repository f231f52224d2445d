/*
 * Exposes visa enquiry reads and an update path to the admin site, passing every lookup and write
 * to the injected repository. Save is the only method with checks: it first loads the current
 * enquiry, then hands both the request and that loaded record to the repository. A change is
 * therefore only written when the stored row already exists.
 */
using Admin.DTO;
using Admin.Repository.VisaEnquiry;


namespace Admin.Services.VisaEnquiry
{
    public class VisaEnquiryService : IVisaEnquiryService
    {
        private readonly IVisaEnquiryRepository repo;

        public VisaEnquiryService(IVisaEnquiryRepository repository)
        {
            repo = repository;
        }

        public async Task<List<VisaEnquiryDTO>> GetAll(int status, int priority, string email)
        {
            // Only the three caller filters vary here; the first, fifth and sixth repository
            // arguments are always zero.
            return await repo.GetAll(0, status, priority, email, 0, 0);
        }

        public async Task<VisaEnquiryDTO?> GetById(long id)
        {
            return await repo.GetById(id);
        }

        public async Task<List<VisaEnquiryHistoryDTO>> GetHistory(long id)
        {
            return await repo.GetHistory(id);
        }

        public async Task<VisaEnquiryActionResult> Save(VisaEnquirySaveRequest req, string enqUserId)
        {
            if (req == null || req.VisaEnquiryId <= 0)
            {
                return new VisaEnquiryActionResult { Success = false, Message = "Invalid id." };
            }
            var existing = await repo.GetById(req.VisaEnquiryId);
            if (existing == null)
            {
                return new VisaEnquiryActionResult { Success = false, Message = "Enquiry not found." };
            }
            long rowId = await repo.Save(req, existing, enqUserId);
            return rowId <= 0
                ? new VisaEnquiryActionResult { Success = false, Message = "Save failed." }
                : new VisaEnquiryActionResult { Success = true, VisaEnquiryId = rowId, Message = "Saved." };
        }
    }
}
