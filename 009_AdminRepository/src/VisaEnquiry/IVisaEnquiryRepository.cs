/*
 * Lists visa enquiries filtered by id, status, priority, optional email, and assigned agency and
 * user. Reads one enquiry or its history, and saves.
 */
using Admin.DTO;

namespace Admin.Repository.VisaEnquiry;

public interface IVisaEnquiryRepository
{
    Task<List<VisaEnquiryDTO>> GetAll(
        long visaEnquiryId, int status, int priority, string? email,
        int assignAgencyId, int assignUserId);

    Task<VisaEnquiryDTO?> GetById(long visaEnquiryId);
    Task<List<VisaEnquiryHistoryDTO>> GetHistory(long visaEnquiryId);

    /// <summary>
    /// Takes the existing enquiry, possibly null, so the caller looks it up before saving.
    /// </summary>
    Task<long> Save(VisaEnquirySaveRequest req, VisaEnquiryDTO? existing, string enqUserId);
}
