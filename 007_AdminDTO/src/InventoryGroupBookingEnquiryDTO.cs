/*
 * Carries group booking enquiries: the listed enquiry with its traveller details, hotels and
 * flight legs, one history line per change, the save request that edits status, priority, remarks
 * and follow-up date, and the result of an action on one enquiry, keyed by its long id.
 */
namespace Admin.DTO;

public class InventoryGroupBookingEnquiryDTO
{
    public long GroupEnqId { get; set; }
    public string GroupEnqUserId { get; set; }
    public int GroupBookingType { get; set; }
    public int GroupBookingEnqPriority { get; set; }
    public int GroupEnqAgencyId { get; set; }
    public int SalesChanel { get; set; }
    public int GroupEnquiryType { get; set; }
    public string? GroupEnquiryAddons { get; set; }
    public int AssignMainBranchId { get; set; }
    public int AssignUserId { get; set; }
    public int GroupEnquiryStatus { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
    public int AssignAgencyId { get; set; }
    public string AssignUserName { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public bool IsNonStop { get; set; }
    public bool IsPassportRequired { get; set; }
    public DateTime? CreateDate { get; set; }
    public string? Remarks { get; set; }
    public GroupEnquiryPaxDTO? PaxDetails { get; set; }
    public List<GroupEnquiryHotelDetailDTO>? Hotels { get; set; }
    public GroupEnquiryFlightDTO? Flight { get; set; }
}

/// <summary>
/// The lead traveller and passenger counts of a group enquiry. A new instance holds nulls and
/// zeros, which the save sends when no traveller details are stored.
/// </summary>
public class GroupEnquiryPaxDTO
{
    public string Title { get; set; }
    public string Firstname { get; set; }
    public string Middlename { get; set; }
    public string Lastname { get; set; }
    public string PhoneNoCode { get; set; }
    public string PhoneNo { get; set; }
    public string PaxEmail { get; set; }
    public string Comments { get; set; }
    public int AdultCount { get; set; }
    public int ChildCount { get; set; }
    public int InfantCount { get; set; }
    public string NationalityCode { get; set; }
    public string CountryCode { get; set; }
    public string PassportNumber { get; set; }
    public DateTime? PassportExpiry { get; set; }
    public string IssuingCountry { get; set; }
    public string CivilId { get; set; }
}

public class GroupEnquiryHotelDetailDTO
{
    public DateTime? CheckInDate { get; set; }
    public DateTime? CheckOutDate { get; set; }
    public string City { get; set; }
    public int NumberOfNights { get; set; }
    public int Rating { get; set; }
}

public class GroupEnquiryFlightDTO
{
    public int CabinClass { get; set; }
    public string PreferredAirline { get; set; }
    public List<GroupEnquiryFlightLegDTO> FlightDetails { get; set; }
}

public class GroupEnquiryFlightLegDTO
{
    public string Source { get; set; }
    public string Destination { get; set; }
    public DateTime? TravelDate { get; set; }
}

public class InventoryGroupBookingEnquiryHistoryDTO
{
    public long GroupBookingEnqHistoryId { get; set; }
    public long GroupEnqId { get; set; }
    public string GroupEnqUserId { get; set; }
    public int GroupEnquiryStatus { get; set; }
    public int GroupBookingEnqPriority { get; set; }
    public string Remarks { get; set; }
    public string AssignUserName { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
}

/// <summary>
/// Remarks and NextFollowUpDate may be null, in which case the stored values are kept.
/// </summary>
public class InventoryGroupBookingEnquirySaveRequest
{
    public long GroupEnqId { get; set; }
    public int GroupEnquiryStatus { get; set; }
    public int GroupBookingEnqPriority { get; set; }
    public string? Remarks { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
}

public class InventoryGroupBookingEnquiryActionResult
{
    public bool Success { get; set; }
    public long GroupEnqId { get; set; }
    public string Message { get; set; }
}
