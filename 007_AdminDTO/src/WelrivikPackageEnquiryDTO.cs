/*
 * Carries package enquiries, package itinerary lines and the result of an action on one enquiry.
 * The enquiry holds its amount as decimal, with the currency as text and an int Status. Itinerary
 * lines keep their search criteria and selected details as text.
 */
namespace Admin.DTO;

public class WelrivikPackageEnquiryDTO
{
    public long PackageId { get; set; }
    public string? PackName { get; set; }
    public string? Description { get; set; }
    public decimal Amount { get; set; }
    public string? ImageUrl { get; set; }
    public string? Currency { get; set; }
    public int Status { get; set; }
    public string? PaasengerName { get; set; }
    public string? PaasengerEmail { get; set; }
    public string? PaasengerPhone { get; set; }
}

public class WelrivikPackageItineraryDTO
{
    public string? SlNo { get; set; }
    public int PropertyId { get; set; }
    public string? SearchCriteria { get; set; }
    public string? SelectedInfo { get; set; }
}

public class WelrivikPackageEnquiryActionResult
{
    public bool Success { get; set; }
    public long PackageId { get; set; }
    public string Message { get; set; }
}
