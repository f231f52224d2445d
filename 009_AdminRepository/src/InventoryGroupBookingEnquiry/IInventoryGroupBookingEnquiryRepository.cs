/*
 * Group booking enquiry contract: a list filtered by id, status, priority, assigned agency and
 * user, email and includeNested, plus load, history and save.
 */
using Admin.DTO;

namespace Admin.Repository.InventoryGroupBookingEnquiry;

public interface IInventoryGroupBookingEnquiryRepository
{
    Task<List<InventoryGroupBookingEnquiryDTO>> GetAll(
        long groupEnqId, int status, int priority,
        int assignAgencyId, int assignUserId,
        string? email, bool includeNested);

    Task<InventoryGroupBookingEnquiryDTO?> GetById(long groupEnqId);

    Task<List<InventoryGroupBookingEnquiryHistoryDTO>> GetHistory(long groupEnqId);

    /// <summary>
    /// Takes the existing record, which may be null, alongside the request and the enquiring user
    /// id.
    /// </summary>
    Task<long> Save(InventoryGroupBookingEnquirySaveRequest req,
        InventoryGroupBookingEnquiryDTO? existing, string enqUserId);
}
