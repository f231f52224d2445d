/*
 * Lets staff search package booking enquiries, open one, view its history and update it, all
 * through IInventoryPackageEnquiryRepository. Save loads the stored enquiry before writing. The
 * repository then receives the edited request, the stored record, the acting user id and the
 * agency id. Existing enquiries can be updated, but none can be created here.
 */
using Admin.DTO;
using Admin.Repository.InventoryPackageEnquiry;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.InventoryPackageEnquiry
{
    public class InventoryPackageEnquiryService : IInventoryPackageEnquiryService
    {
        private readonly IInventoryPackageEnquiryRepository _repository;

        public InventoryPackageEnquiryService(IInventoryPackageEnquiryRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<InventoryPackageEnquiryDTO>> GetAll(string contractNo, int status, int priority, string email)
        {
            // Only contract number, status, priority and email come from the caller. The remaining
            // positions of the repository call are fixed at 0.
            return await _repository.GetAll(0, contractNo, status, priority, email, 0, 0);
        }

        public async Task<InventoryPackageEnquiryDTO> GetById(long id)
        {
            return await _repository.GetById(id);
        }

        public async Task<List<InventoryPackageEnquiryHistoryDTO>> GetHistory(long id)
        {
            return await _repository.GetHistory(id);
        }

        public async Task<InventoryPackageEnquiryActionResult> Save(
            InventoryPackageEnquirySaveRequest req, string enqUserId, int enqAgencyId)
        {
            // A null request or an id of 0 or less returns "Invalid id.", so Save cannot create an
            // enquiry.
            if (req == null || req.PackageEnquiryId <= 0)
                return new InventoryPackageEnquiryActionResult { Success = false, Message = "Invalid id." };

            // The stored record must exist. It is handed to the repository alongside the request,
            // and a missing enquiry fails before any write.
            var current = await _repository.GetById(req.PackageEnquiryId);
            if (current == null)
                return new InventoryPackageEnquiryActionResult { Success = false, Message = "Enquiry not found." };

            long id = await _repository.Save(req, current, enqUserId, enqAgencyId);
            // Success carries the id returned by the repository, not req.PackageEnquiryId, and any
            // value of 0 or less is reported as a failed save.
            return id > 0
                ? new InventoryPackageEnquiryActionResult { Success = true, PackageEnquiryId = id, Message = "Saved." }
                : new InventoryPackageEnquiryActionResult { Success = false, Message = "Save failed." };
        }
    }
}
