/*
 * The admin detail view of one activity booking, as ActivityBookingRepository assembles it from
 * sp_ActivityTransactionManagement (header, event, passengers, fare summary by DataKind), the
 * payment-gateway attempts, GST lines and the VAT totals. Every section starts filled (an empty
 * header, empty lists) so a partly loaded booking still reads safely; Vat stays null when the
 * transaction has no VAT row.
 */
namespace Admin.DTO;

/// <summary>
/// Only Vat is nullable here: the other sections can be read without a null check unless a caller
/// assigns null, but Vat must be tested before its totals are used.
/// </summary>
public class ActivityBookingDetailDTO
{
    public ActivityBookingHeaderDTO Header { get; set; } = new();
    public ActivityEventDTO Event { get; set; } = new();
    public List<ActivityPassengerDTO> Passengers { get; set; } = new();
    public ActivityFareSummaryDTO FareSummary { get; set; } = new();
    public List<ActivityPaymentDTO> Payments { get; set; } = new();
    public List<ActivityGSTItemDTO> Gst { get; set; } = new();
    public ActivityVATSummaryDTO? Vat { get; set; }
}

public class ActivityBookingHeaderDTO
{
    public long TransactionId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public string? UserTransactionId { get; set; }
    /// <summary>
    /// TransactionStatus and TransactionStatusName are separate fields, and nothing here derives
    /// one from the other, so both must be filled for the screen to show a code and its name.
    /// </summary>
    public int TransactionStatus { get; set; }
    public string? TransactionStatusName { get; set; }
    public string? Property { get; set; }
    public string? ApiName { get; set; }
    /// <summary>
    /// ActivityName, ActivityCode, BookingReference and ClientReference also appear on
    /// ActivityEventDTO; each class keeps its own copy and nothing keeps the two equal.
    /// </summary>
    public string? ActivityName { get; set; }
    public string? ActivityCode { get; set; }
    public string? BookingReference { get; set; }
    public string? ClientReference { get; set; }
    public string? Country { get; set; }
    public string? Destination { get; set; }
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public string? AgencyName { get; set; }
    public string? AccountNumber { get; set; }
    public string? GuestEmail { get; set; }
    /// <summary>
    /// Each phone number is split into a country code and a number, for the primary and the
    /// secondary contact.
    /// </summary>
    public string? MobileCountryCode { get; set; }
    public string? MobileNumber { get; set; }
    public string? SecMobileCountryCode { get; set; }
    public string? SecMobileNumber { get; set; }
    public DateTime? TransactionDate { get; set; }
    public DateTime? CancellationDate { get; set; }
    public DateTime? LastCancellationDate { get; set; }
    public string? Device { get; set; }
    public string? ClientIPAddress { get; set; }
    public string? InventorySupplierName { get; set; }
    public string? ServiceTypeName { get; set; }
    public string? CustomerRemark { get; set; }
    public string? SpecialRequest { get; set; }
    /// <summary>
    /// TotalAmount is a non-nullable decimal, so a header with no amount reads as 0, the same as a
    /// zero-value booking.
    /// </summary>
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
    public string? BookedBy { get; set; }
    public int TransactionTypeId { get; set; }
}

/// <summary>
/// The booked activity itself (DataKind 2): dates, references, cancellation terms and extras.
/// </summary>
public class ActivityEventDTO
{
    public string? ActivityName { get; set; }
    public string? ActivityCode { get; set; }
    public DateTime? ActivityDate { get; set; }
    public string? Description { get; set; }
    public string? ConfirmationNumber { get; set; }
    public string? ImageUrl { get; set; }
    public string? BookingReference { get; set; }
    public string? ClientReference { get; set; }
    public DateTime? SearchDateFrom { get; set; }
    public DateTime? SearchDateTo { get; set; }
    public DateTime? OperationDateFrom { get; set; }
    public DateTime? OperationDateTo { get; set; }
    public DateTime? CancellationDate { get; set; }
    /// <summary>
    /// CancellationAmount is nullable, unlike the header's amounts, so null (no amount given) stays
    /// distinct from a charge of 0.
    /// </summary>
    public decimal? CancellationAmount { get; set; }
    public string? BookedCurrency { get; set; }
    public string? CancellationPolicy { get; set; }
    public string? Extras { get; set; }
}

public class ActivityPassengerDTO
{
    public long PassengerId { get; set; }
    public string? Title { get; set; }
    public string? GuestName { get; set; }
    public string? Nationality { get; set; }
    public string? PassengerType { get; set; }
    /// <summary>
    /// Age and PaxCount default to 0 when not set, so 0 cannot be told apart from a missing value.
    /// </summary>
    public int Age { get; set; }
    public int PaxCount { get; set; }
    public string? TicketStatus { get; set; }
}

public class ActivityFareSummaryDTO
{
    public decimal BaseFare { get; set; }
    public decimal Tax { get; set; }
    public decimal SupplierTotal { get; set; }
    public decimal Markup { get; set; }
    public decimal Discount { get; set; }
    public decimal AgentMarkup { get; set; }
    public decimal AgentDiscount { get; set; }
    public decimal ServiceCharge { get; set; }
    public decimal TransactionCharge { get; set; }
    public decimal GstVatAmount { get; set; }
    public decimal PromoCodeAmount { get; set; }
    public string? CouponCode { get; set; }
    public decimal RedeemPointAmount { get; set; }
    public decimal NetAmount { get; set; }
    public decimal TotalAmount { get; set; }
    /// <summary>
    /// The conversion rate sits next to both BookedCurrency and Currency, but this class does no
    /// conversion, so any amount shown in the other currency must be worked out by the caller.
    /// </summary>
    public decimal BookedConversionRate { get; set; }
    public string? BookedCurrency { get; set; }
    public string? Currency { get; set; }
    public string? PGReferenceNumber { get; set; }
}

/// <summary>
/// One payment-gateway attempt for the booking.
/// </summary>
public class ActivityPaymentDTO
{
    public long PaymentId { get; set; }
    public DateTime? PaymentDate { get; set; }
    public string? PaymentMode { get; set; }
    public string? PaymentGatewayName { get; set; }
    public string? TransactionReference { get; set; }
    /// <summary>
    /// Status and PaymentMode are free text here, not codes, so checks against them are string
    /// comparisons.
    /// </summary>
    public string? Status { get; set; }
    public decimal Amount { get; set; }
    public string? Currency { get; set; }
    public string? Remarks { get; set; }
}

public class ActivityGSTItemDTO
{
    public string? PassengerName { get; set; }
    public string? GstNumber { get; set; }
    public string? CompanyName { get; set; }
    public string? Address { get; set; }
    /// <summary>
    /// GstAmount is nullable per line, while FareSummary.GstVatAmount is a plain decimal, so
    /// summing the lines needs a rule for null, for example treating it as 0.
    /// </summary>
    public decimal? GstAmount { get; set; }
}

public class ActivityVATSummaryDTO
{
    /// <summary>
    /// These totals are doubles while the fare summary uses decimal, so combining them needs an
    /// explicit cast, and a double cannot hold most decimal fractions exactly; for example, 0.1 is
    /// stored as a nearby binary value.
    /// </summary>
    public double TotalInputVAT { get; set; }
    public double TotalOutputVAT { get; set; }
    public double SupplierVATAmount { get; set; }
    public double MarkupVATAmount { get; set; }
    public double PGVatAmount { get; set; }
}
