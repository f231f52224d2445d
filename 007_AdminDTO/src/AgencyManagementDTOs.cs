/*
 * Gathers the shapes used to manage agencies: the full agency record, a smaller row for agency
 * lists, option rows naming an API and credential, payment gateway options, the lookup bundle for
 * the agency form, and authenticator details. The full record repeats display names next to their
 * ids, such as CompanyName beside CompanyId, so one object can hold both a value and its label.
 * The list item carries a subset of the same fields.
 */
namespace Admin.DTO
{
    public class AgencyDTO
    {
        public int AgencyId { get; set; }
        public int ParentId { get; set; }
        public int CompanyId { get; set; }
        public string? CompanyName { get; set; }
        public int IATABranchId { get; set; }
        public string? BranchName { get; set; }
        /// <summary>
        /// BranchUnitId is a long while the other ids are ints, which matches the type of
        /// BranchUnitDTO.BranchUnitId.
        /// </summary>
        public long BranchUnitId { get; set; }
        public string? BranchUnit { get; set; }
        public int SalesGroupId { get; set; }
        public string? SalesGroup { get; set; }
        public string? AgencyName { get; set; }
        public string? AgencyNameNew { get; set; }
        public int CustomerType { get; set; }
        public string? CustomerTypeName { get; set; }
        public string? AccessURL { get; set; }
        public string? AddressLine1 { get; set; }
        public string? AddressLine2 { get; set; }
        public string? AddressLine3 { get; set; }
        public string? ZipCode { get; set; }
        public string? State { get; set; }
        public string? City { get; set; }
        public string? CountryCode { get; set; }
        public string? CountryName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? IATACurrencyCode { get; set; }
        public string? Email { get; set; }
        public string? Phone { get; set; }
        public string? Mobile { get; set; }
        public string? AccountNumber { get; set; }
        public string? BranchContactName { get; set; }
        public string? BranchContactPhone { get; set; }
        public string? BranchContactMobile { get; set; }
        public string? BranchContactEmail { get; set; }
        /// <summary>
        /// The credit and deposit amounts and dates are nullable, unlike the IsActiveCreditLimit
        /// flag, so an agency can carry the flag while no limit or balance is set.
        /// </summary>
        public bool IsActiveCreditLimit { get; set; }
        public decimal? MaxCreditLimit { get; set; }
        public decimal? AvailableCreditBalance { get; set; }
        public decimal? Deposit { get; set; }
        public decimal? AvailableDepositBalance { get; set; }
        public DateTime? CreditStartDate { get; set; }
        public DateTime? CreditEndDate { get; set; }
        /// <summary>
        /// NotificationLimit is a nullable double here, whereas
        /// BranchCreditDepositDTO.NotificationLimit is a decimal, so copying between the two needs
        /// a conversion.
        /// </summary>
        public double? NotificationLimit { get; set; }
        public string? GeneralNotificationTo { get; set; }
        public string? GeneralNotificationBcc { get; set; }
        public string? BookingNotification { get; set; }
        public string? GatewayNotification { get; set; }
        public string? PaymentNotification { get; set; }
        public string? TicketNotification { get; set; }
        public bool IsShowAgencyContact { get; set; }
        public string? VoucherNumber { get; set; }
        public string? VoucherEmail { get; set; }
        public string? AgencyLogo { get; set; }
        public string? InvoiceLogo { get; set; }
        /// <summary>
        /// The selected flight and hotel Hap ids and payment gateway ids are each held in one
        /// string rather than a list. Comparing them with the int HapOptionDTO.HapId or
        /// PaymentGatewayOptionDTO.PaymentGatewayId therefore needs a conversion.
        /// </summary>
        public string? SelectedFlightHapIds { get; set; }
        public string? SelectedHotelHapIds { get; set; }
        public string? SelectedPaymentGatewayIds { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class HapOptionDTO
    {
        public int HapId { get; set; }
        public int ApiId { get; set; }
        public string? CredentialName { get; set; }
        public string? ApiName { get; set; }
        public int TransactionTypeId { get; set; }
        public int IATABranchId { get; set; }
        public string? BranchName { get; set; }
        /// <summary>
        /// IsActive has no default here, unlike AgencyDTO, so an option row is false until it is
        /// set.
        /// </summary>
        public bool IsActive { get; set; }
    }

    public class PaymentGatewayOptionDTO
    {
        public int PaymentGatewayId { get; set; }
        public string? Name { get; set; }
        public string? DisplayName { get; set; }
    }

    public class AgencyListItemDTO
    {
        public int AgencyId { get; set; }
        public string? AgencyName { get; set; }
        public string? AgencyNameNew { get; set; }
        public int CompanyId { get; set; }
        public string? CompanyName { get; set; }
        public int IATABranchId { get; set; }
        public string? BranchName { get; set; }
        public int CustomerType { get; set; }
        public string? CustomerTypeName { get; set; }
        public string? CurrencyCode { get; set; }
        public string? Email { get; set; }
        public bool IsActive { get; set; }
    }

    public class AgencyLookupsDTO
    {
        /// <summary>
        /// Each list starts empty rather than null, so the form can bind to any of them before it
        /// is filled.
        /// </summary>
        public List<CompanyDTO> Companies { get; set; } = new();
        public List<BranchDTO> Branches { get; set; } = new();
        public List<CustomerTypeDTO> CustomerTypes { get; set; } = new();
        public List<CurrencyOptionDTO> Currencies { get; set; } = new();
        public List<CountryOptionDTO> Countries { get; set; } = new();
    }

    public class AuthenticatorDetailsDTO
    {
        public string? UserKey { get; set; }
        public string? AccountKey { get; set; }
        public string? Email { get; set; }
    }
}
