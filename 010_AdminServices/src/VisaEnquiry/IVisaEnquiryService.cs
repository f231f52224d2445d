/*
 * Declares visa-enquiry listing by status, priority and email, a single read, its history, and a
 * save under an enquiry user id string.
 */
using Admin.DTO;

namespace Admin.Services.VisaEnquiry;

public interface IVisaEnquiryService
{
    Task<List<VisaEnquiryDTO>>          GetAll(int status, int priority, string email);
    Task<VisaEnquiryDTO>                GetById(long id);
    Task<List<VisaEnquiryHistoryDTO>>   GetHistory(long id);
    Task<VisaEnquiryActionResult>       Save(VisaEnquirySaveRequest req, string enqUserId);
}
