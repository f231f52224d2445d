/*
 * Carries an agency create-or-edit form. It holds identity and address, contacts, credit and
 * deposit settings, notification addresses, voucher details and the selected flight, hotel and
 * gateway ids. Only AgencyName is required. Most other text fields have just a MaxLength bound,
 * which DataAnnotations does not apply when the value is null.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.Agency;

public sealed class SaveAgencyRequest
{
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public int CustomerType { get; set; }
    /// <summary>
    /// IsActive defaults to true, so an agency is active unless false is sent.
    /// </summary>
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// AllowEmptyStrings = false makes an empty or whitespace-only name fail, not just null.
    /// </summary>
    [Required(AllowEmptyStrings = false, ErrorMessage = "Agency name is required"), MaxLength(500)]
    public string? AgencyName { get; set; }

    [MaxLength(200)] public string? AddressLine1 { get; set; }
    [MaxLength(200)] public string? AddressLine2 { get; set; }
    [MaxLength(200)] public string? AddressLine3 { get; set; }
    [MaxLength(100)] public string? City { get; set; }
    [MaxLength(100)] public string? State { get; set; }
    [MaxLength(50)]  public string? ZipCode { get; set; }
    [MaxLength(100)] public string? CountryCode { get; set; }
    [MaxLength(100)] public string? Email { get; set; }
    [MaxLength(50)]  public string? Phone { get; set; }
    [MaxLength(50)]  public string? Mobile { get; set; }
    [MaxLength(150)] public string? AccountNumber { get; set; }
    [MaxLength(100)] public string? BranchContactName { get; set; }
    [MaxLength(50)]  public string? BranchContactPhone { get; set; }
    [MaxLength(50)]  public string? BranchContactMobile { get; set; }
    [MaxLength(100)] public string? BranchContactEmail { get; set; }
    [MaxLength(100)] public string? CurrencyCode { get; set; }

    /// <summary>
    /// The credit and deposit values are nullable and carry no attributes, so any of them may be
    /// omitted or sent as any decimal.
    /// </summary>
    public bool IsActiveCreditLimit { get; set; }
    public decimal? MaxCreditLimit { get; set; }
    public decimal? AvailableCreditBalance { get; set; }
    public decimal? Deposit { get; set; }
    public decimal? AvailableDepositBalance { get; set; }
    public DateTime? CreditStartDate { get; set; }
    public DateTime? CreditEndDate { get; set; }

    /// <summary>
    /// Range(0, 100) bounds the limit when one is given; null passes, because Range does not apply
    /// to null values.
    /// </summary>
    [Range(0, 100)] public double? NotificationLimit { get; set; }

    [MaxLength(100)] public string? GeneralNotificationTo { get; set; }
    [MaxLength(100)] public string? GeneralNotificationBcc { get; set; }

    public string? BookingNotification { get; set; }
    public string? GatewayNotification { get; set; }
    public string? PaymentNotification { get; set; }
    public string? TicketNotification { get; set; }
    public bool IsShowAgencyContact { get; set; }

    [MaxLength(50)]  public string? VoucherNumber { get; set; }
    [MaxLength(100)] public string? VoucherEmail { get; set; }

    /// <summary>
    /// The Selected*Ids fields are plain strings with no length or format attribute.
    /// </summary>
    public string? SelectedFlightHapIds { get; set; }
    public string? SelectedHotelHapIds { get; set; }
    public string? SelectedPaymentGatewayIds { get; set; }
}
