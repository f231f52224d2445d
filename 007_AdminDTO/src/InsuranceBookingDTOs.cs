/*
 * The admin detail view of one insurance booking, as InsuranceBookingRepository assembles it: the
 * header and fare summary (both from SelectInsuranceBookingsInTransaction), passengers,
 * payment-gateway attempts and VAT totals. Every section starts filled (an empty header, empty
 * lists) so a partly loaded booking still reads safely; Vat stays null when the transaction has no
 * VAT row.
 */
namespace Admin.DTO;

/// <summary>
/// Header and FareSummary both start as empty objects, so a booking with no transaction row reads
/// as zero amounts and null text, not as null.
/// </summary>
public class InsuranceBookingDetailDTO
{
    public InsuranceBookingHeaderDTO Header { get; set; } = new();
    public InsuranceFareSummaryDTO FareSummary { get; set; } = new();
    public List<InsurancePassengerDTO> Passengers { get; set; } = new();
    public List<InsurancePaymentDTO> Payments { get; set; } = new();
    /// <summary>
    /// The only nullable section; check it for null before reading VAT totals.
    /// </summary>
    public InsuranceVATSummaryDTO? Vat { get; set; }
}

public class InsuranceBookingHeaderDTO
{
    /// <summary>
    /// TransactionId is the transaction key; BookingId and PolicyId are separate identifiers of the
    /// same booking, and nothing here links them.
    /// </summary>
    public long TransactionId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public string? UserTransactionId { get; set; }
    public int TransactionStatus { get; set; }
    public string? TransactionStatusName { get; set; }
    public string? Property { get; set; }
    /// <summary>
    /// ApiName is display text for the numeric ApiId, and the class does not keep the two in step.
    /// </summary>
    public string? ApiName { get; set; }
    public int ApiId { get; set; }
    public long BookingId { get; set; }
    /// <summary>
    /// Policy and itinerary identifiers are held as text, unlike the numeric BookingId.
    /// </summary>
    public string? PolicyId { get; set; }
    public string? PNR { get; set; }
    public string? ItineraryId { get; set; }
    public string? PlanName { get; set; }
    public string? Description { get; set; }
    public string? InsuranceType { get; set; }
    public string? SearchType { get; set; }
    public string? StartPoint { get; set; }
    public string? EndPoint { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public DateTime? DateOfIssue { get; set; }
    public DateTime? InceptionDate { get; set; }
    public DateTime? TransactionDate { get; set; }
    /// <summary>
    /// These counts are stored on the header and are not worked out from Passengers, so the two can
    /// differ.
    /// </summary>
    public int AdultCount { get; set; }
    public int ChildCount { get; set; }
    public int InfantCount { get; set; }
    public string? Airline { get; set; }
    public string? Device { get; set; }
    public string? SourceInfo { get; set; }
    public string? CustomerRemark { get; set; }
    public string? CertificateUrl { get; set; }
    public string? CreatedBy { get; set; }
    public string? ModifiedBy { get; set; }
    public string? AgencyName { get; set; }
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public string? AccountNumber { get; set; }
    public string? BehalfAgencyName { get; set; }
    /// <summary>
    /// Premium also appears in the fare summary; both are filled from the same procedure row and
    /// are kept separately.
    /// </summary>
    public decimal Premium { get; set; }
    public decimal TotalAmount { get; set; }
    /// <summary>
    /// There are three currency fields; the fare summary repeats them and adds SupplierCurrency.
    /// </summary>
    public string? BaseCurrency { get; set; }
    public string? Currency { get; set; }
    public string? BookedCurrency { get; set; }
    public int TransactionTypeId { get; set; }
}

public class InsurancePassengerDTO
{
    public long PassengerId { get; set; }
    /// <summary>
    /// AgencyId is long here but int on the header, so copying the header value in is implicit
    /// while copying it out needs a cast.
    /// </summary>
    public long AgencyId { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    /// <summary>
    /// PassengerName is held beside Title, FirstName and LastName and is not built from them here.
    /// </summary>
    public string? PassengerName { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public string? Nationality { get; set; }
    public string? PassportNumber { get; set; }
    public DateTime? PassportExpiryDate { get; set; }
    public string? PassportPlaceOfIssue { get; set; }
    public string? PhoneNumber { get; set; }
    public string? SecondaryPhoneNumber { get; set; }
    public string? DestinationContactNo { get; set; }
    public string? Email { get; set; }
}

/// <summary>
/// One payment-gateway attempt for the booking.
/// </summary>
public class InsurancePaymentDTO
{
    public long PaymentId { get; set; }
    public DateTime? PaymentDate { get; set; }
    public string? PaymentMode { get; set; }
    public string? PaymentGatewayName { get; set; }
    public string? TransactionReference { get; set; }
    public string? Status { get; set; }
    public decimal Amount { get; set; }
    public string? Currency { get; set; }
    public string? Remarks { get; set; }
}

public class InsuranceFareSummaryDTO
{
    public decimal Premium { get; set; }
    public decimal BaseFare { get; set; }
    public decimal Tax { get; set; }
    public decimal ServiceTax { get; set; }
    public decimal CompanyCommission { get; set; }
    public decimal CompanyDiscount { get; set; }
    public decimal AgencyCommission { get; set; }
    public decimal AgencyDiscount { get; set; }
    public decimal InstantServiceCharge { get; set; }
    public decimal InstantDiscount { get; set; }
    public decimal InstantMarkup { get; set; }
    public decimal PaymentGatewayCharge { get; set; }
    public decimal WhatsappCharge { get; set; }
    public decimal AdjustmentAmount { get; set; }
    public decimal GstVatAmount { get; set; }
    public decimal PromoCodeAmount { get; set; }
    public string? CouponCode { get; set; }
    public decimal RedeemPointAmount { get; set; }
    public decimal H2HCharge { get; set; }
    /// <summary>
    /// NetAmount and TotalAmount are separate stored values; the class does no sum over the
    /// charges, discounts and commissions listed above.
    /// </summary>
    public decimal NetAmount { get; set; }
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
    public string? BaseCurrency { get; set; }
    public string? SupplierCurrency { get; set; }
    public string? BookedCurrency { get; set; }
    /// <summary>
    /// It defaults to 0 when unset, so multiplying by it without a check turns any amount into 0.
    /// </summary>
    public decimal BookedConversionRate { get; set; }
}

/// <summary>
/// It has the same fields as HotelVATSummaryDTO but is a separate type, so one cannot be assigned
/// to the other without copying each field.
/// </summary>
public class InsuranceVATSummaryDTO
{
    public double TotalInputVAT { get; set; }
    public double TotalOutputVAT { get; set; }
    public double SupplierVATAmount { get; set; }
    public double MarkupVATAmount { get; set; }
    public double PGVatAmount { get; set; }
}
