/*
 * Lets staff search group booking enquiries, open one, view its history and update it, all through
 * IInventoryGroupBookingEnquiryRepository. Save reads before it writes. It fetches the stored
 * enquiry and passes it, with the edited request and the acting user id, to the repository, so
 * only existing enquiries can be updated.
 */
using Admin.DTO;
using Admin.Repository.InventoryGroupBookingEnquiry;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.InventoryGroupBookingEnquiry
{
    public class InventoryGroupBookingEnquiryService : IInventoryGroupBookingEnquiryService
    {
        private readonly IInventoryGroupBookingEnquiryRepository _repository;

        public InventoryGroupBookingEnquiryService(IInventoryGroupBookingEnquiryRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<InventoryGroupBookingEnquiryDTO>> GetAll(int status, int priority, string email)
        {
            // Only status, priority and email come from the caller. The other arguments are fixed
            // at 0 and false.
            return await _repository.GetAll(0, status, priority, 0, 0, email, false);
        }

        public async Task<InventoryGroupBookingEnquiryDTO> GetById(long id)
        {
            return await _repository.GetById(id);
        }

        public async Task<List<InventoryGroupBookingEnquiryHistoryDTO>> GetHistory(long id)
        {
            return await _repository.GetHistory(id);
        }

        public async Task<InventoryGroupBookingEnquiryActionResult> Save(InventoryGroupBookingEnquirySaveRequest req, string enqUserId)
        {
            // A null request or a GroupEnqId of 0 or less returns "Invalid id." without a
            // repository call.
            if (req == null || req.GroupEnqId <= 0)
                return new InventoryGroupBookingEnquiryActionResult { Success = false, Message = "Invalid id." };

            // If no enquiry has that id, the method stops here, so the repository's Save always
            // receives a non-null current record.
            var current = await _repository.GetById(req.GroupEnqId);
            if (current == null)
                return new InventoryGroupBookingEnquiryActionResult { Success = false, Message = "Enquiry not found." };

            long id = await _repository.Save(req, current, enqUserId);
            // Any positive id returned counts as success and is echoed in GroupEnqId. A value of 0
            // or less reports "Save failed.".
            return id > 0
                ? new InventoryGroupBookingEnquiryActionResult { Success = true, GroupEnqId = id, Message = "Saved." }
                : new InventoryGroupBookingEnquiryActionResult { Success = false, Message = "Save failed." };
        }
    }
}
