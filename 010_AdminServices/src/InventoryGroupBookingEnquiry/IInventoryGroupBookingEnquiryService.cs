/*
 * Contract for group booking enquiries filtered by status, priority and email, with history per
 * enquiry; Save takes the enquiring user id as a string.
 */
using Admin.DTO;

namespace Admin.Services.InventoryGroupBookingEnquiry;

public interface IInventoryGroupBookingEnquiryService
{
    Task<List<InventoryGroupBookingEnquiryDTO>> GetAll(int status, int priority, string email);
    Task<InventoryGroupBookingEnquiryDTO?> GetById(long id);
    Task<List<InventoryGroupBookingEnquiryHistoryDTO>> GetHistory(long id);
    Task<InventoryGroupBookingEnquiryActionResult> Save(InventoryGroupBookingEnquirySaveRequest req, string enqUserId);
}
