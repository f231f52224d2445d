/*
 * Carries holiday package enquiries: the listed enquiry with contact, assignment, destination and
 * money fields (markup, discount and total as double, departure cities as a list), one history
 * line per change, the save request that edits status, priority, remarks and follow-up date, and
 * the result of an action on one enquiry, keyed by its long id.
 */
namespace Admin.DTO;

public class InventoryPackageEnquiryDTO
{
    public long PackageEnquiryId { get; set; }
    public long PackageId { get; set; }
    public int PackageTypeId { get; set; }
    public string PackageName { get; set; }
    public string PackageNameText { get; set; }
    public string EnqUserId { get; set; }
    public int PackageEnquiryType { get; set; }
    public int PackageEnquiryStatus { get; set; }
    public int PackageEnquiryPriority { get; set; }
    public string PackageContractNo { get; set; }
    public string Fullname { get; set; }
    public string PhoneNoCode { get; set; }
    public string PhoneNo { get; set; }
    public string PaxEmail { get; set; }
    public string Comments { get; set; }
    public int AdultCount { get; set; }
    public int ChildCount { get; set; }
    public int InfantCount { get; set; }
    public string NationalityCode { get; set; }
    public string CountryCode { get; set; }
    public string LinkPackage { get; set; }
    public string? Remarks { get; set; }
    public int AssignMainBranchId { get; set; }
    public int AssignAgencyId { get; set; }
    public int AssignUserId { get; set; }
    public string AssignUserName { get; set; }
    public bool IsActive { get; set; }
    public List<string>? DepartureCity { get; set; }
    public string DestinationCity { get; set; }
    public string DestinationCountry { get; set; }
    public int Source { get; set; }
    public int SubSource { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
    public DateTime? TravelDate { get; set; }
    public int PaymentStatus { get; set; }
    public DateTime? CreateDate { get; set; }
    public double EnquiryMarkup { get; set; }
    public double EnquiryDiscount { get; set; }
    public double EnquiryTotal { get; set; }
    public string PageContent { get; set; }
    public string DeclineReason { get; set; }
}

public class InventoryPackageEnquiryHistoryDTO
{
    public long PackageEnqHistoryId { get; set; }
    public long PackageEnquiryId { get; set; }
    public string EnqUserId { get; set; }
    public int PackageEnquiryStatus { get; set; }
    public int PackageEnquiryPriority { get; set; }
    public string LinkPackage { get; set; }
    public string? Remarks { get; set; }
    public string AssignUserName { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
}

/// <summary>
/// Remarks and NextFollowUpDate may be null, in which case the stored values are kept.
/// </summary>
public class InventoryPackageEnquirySaveRequest
{
    public long PackageEnquiryId { get; set; }
    public int PackageEnquiryStatus { get; set; }
    public int PackageEnquiryPriority { get; set; }
    public string? Remarks { get; set; }
    public DateTime? NextFollowUpDate { get; set; }
}

public class InventoryPackageEnquiryActionResult
{
    public bool Success { get; set; }
    public long PackageEnquiryId { get; set; }
    public string Message { get; set; }
}
