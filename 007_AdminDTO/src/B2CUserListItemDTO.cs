/*
 * Describes one row of the B2C customer list, with name, email, referral code and phone.
 * RegistrationDate is a string rather than a DateTime, and UserId is nullable, so a customer need
 * not have a linked user.
 */
namespace Admin.DTO
{
    public class B2CUserListItemDTO
    {
        public int PassengerId { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? EmailID { get; set; }
        public string? ReferralCode { get; set; }
        public string? CountryCode { get; set; }
        public string? TelNumber { get; set; }
        public string? RegistrationDate { get; set; }
        public int? UserId { get; set; }
        public bool IsActive { get; set; }
        public string? MobileCountryCode { get; set; }
    }
}
