/*
 * Carries visa enquiries: the listed enquiry with contact, assignment and travel fields, one
 * history line per change, the save request that edits status, priority, remarks and follow-up
 * date, and the result of an action on one enquiry, keyed by its long id.
 */
namespace Admin.DTO;

public class VisaEnquiryDTO
{
    public long VisaEnquiryId { get; set; }
    public string EnqUserId { get; set; }
    public int VisaEnquiryType { get; set; }
    public int VisaEnquiryStatus { get; set; }
    public int VisaEnquiryPriority { get; set; }
    public string Fullname { get; set; }
    public string PhoneNoCode { get; set; }
    public string PhoneNo { get; set; }
    public string PaxEmail { get; set; }
    public string Comments { get; set; }
    public int PaxCount { get; set; }
    public string CountryCode { get; set; }
    public string? Remarks { get; set; }
    public int AssignMainBranchId { get; set; }
    public int AssignAgencyId { get; set; }
    public int AssignUserId { get; set; }
    public string AssignUserName { get; set; }
    public bool IsActive { get; set; }
    public string Destination { get; set; }
    public int Source { get; set; }
    public int SalesChanel { get; set; }
    public int PaymentStatus { get; set; }
    public DateTime? TravelDate { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
    public DateTime? CreateDate { get; set; }
}

public class VisaEnquiryHistoryDTO
{
    public long VisaEnqHistoryId { get; set; }
    public long VisaEnquiryId { get; set; }
    public string EnqUserId { get; set; }
    public int VisaEnquiryStatus { get; set; }
    public int VisaEnquiryPriority { get; set; }
    public string Remarks { get; set; }
    public string AssignUserName { get; set; }
    public DateTime? ModifiedDate { get; set; }
}

/// <summary>
/// Remarks and NextFollowUpDate may be null, in which case the stored values are kept.
/// </summary>
public class VisaEnquirySaveRequest
{
    public long VisaEnquiryId { get; set; }
    public int VisaEnquiryStatus { get; set; }
    public int VisaEnquiryPriority { get; set; }
    public string? Remarks { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
}

public class VisaEnquiryActionResult
{
    public bool Success { get; set; }
    public long VisaEnquiryId { get; set; }
    public string Message { get; set; }
}
