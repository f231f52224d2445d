/*
 * Carries static package enquiries, with contact details, branch, city, passenger counts and the
 * fixed package date and passengers as text, plus the result of an action on one enquiry, keyed
 * by its long id.
 */
namespace Admin.DTO;

public class StaticPackageEnquiryDTO
{
    public long IdEnquiry { get; set; }
    public string PackageName { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string ContactNo { get; set; }
    public string EmailId { get; set; }
    public string MoreDetails { get; set; }
    public DateTime? CreatedOn { get; set; }
    public int IataBranchId { get; set; }
    public string CityName { get; set; }
    public string FixedPackageDate { get; set; }
    public int AdultCount { get; set; }
    public int ChildCount { get; set; }
    public int InfantCount { get; set; }
    public string Passengers { get; set; }
}

public class StaticPackageEnquiryActionResult
{
    public bool Success { get; set; }
    public long IdEnquiry { get; set; }
    public string Message { get; set; }
}
