/*
 * Carries customer enquiries about special offers, with name, contact, offer and visit details and
 * an optional creation date, plus the result of an action on one enquiry, which holds only a
 * success flag and a message.
 */
namespace Admin.DTO;

public class SpecialOfferEnquiryDTO
{
    public long IdEnquiry { get; set; }
    public string FirstName { get; set; }
    public string MiddleName { get; set; }
    public string LastName { get; set; }
    public string OfferName { get; set; }
    public string ContactNo { get; set; }
    public string EmailId { get; set; }
    public string OfferDetails { get; set; }
    public string MoreDetails { get; set; }
    public DateTime? CreatedOn { get; set; }
    public string Nationality { get; set; }
    public string ResidencePermitCountry { get; set; }
    public string PurposeOfVisit { get; set; }
}

public class SpecialOfferEnquiryActionResult
{
    public bool Success { get; set; }
    public string Message { get; set; }
}
