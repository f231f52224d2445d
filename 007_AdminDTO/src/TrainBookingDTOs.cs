/*
 * The admin detail view of one train booking, as TrainBookingRepository assembles it: header,
 * itinerary segments, passengers, fare summary, payment-gateway attempts and VAT totals. Every
 * section starts filled (an empty header, empty lists) so a partly loaded booking still reads
 * safely; Vat stays null when the transaction has no VAT row.
 */
namespace Admin.DTO;

/// <summary>
/// Vat is the only section typed as nullable, so code that reads VAT totals must check it for null
/// first, while the other sections can be read directly.
/// </summary>
public class TrainBookingDetailDTO
{
    public TrainBookingHeaderDTO Header { get; set; } = new();
    public List<TrainItinerarySegmentDTO> Itinerary { get; set; } = new();
    public List<TrainPassengerDTO> Passengers { get; set; } = new();
    public TrainFareSummaryDTO FareSummary { get; set; } = new();
    public List<TrainPaymentDTO> Payments { get; set; } = new();
    public TrainVATSummaryDTO? Vat { get; set; }
}

/// <summary>
/// Numeric keys travel with their text, for example TransactionStatus with TransactionStatusName
/// and ApiId with ApiName; nothing in this type ties each pair together.
/// </summary>
public class TrainBookingHeaderDTO
{
    public long TransactionId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public string? UserTransactionId { get; set; }
    public int TransactionStatus { get; set; }
    public string? TransactionStatusName { get; set; }
    public string? Property { get; set; }
    public string? ApiName { get; set; }
    public int ApiId { get; set; }
    public string? SupplierPNR { get; set; }
    public string? Supplier { get; set; }
    public string? OperatingVendor { get; set; }
    public string? TrainNumber { get; set; }
    public string? TrainCode { get; set; }
    public string? BookingType { get; set; }
    public string? Origin { get; set; }
    public string? Destination { get; set; }
    public string? StartPoint { get; set; }
    public string? EndPoint { get; set; }
    /// <summary>
    /// Start and end dates are nullable, so a booking without a recorded date holds null rather
    /// than a default date.
    /// </summary>
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string? TravelClass { get; set; }
    public string? TravelDirection { get; set; }
    public bool IsDirect { get; set; }
    public int NumberOfStops { get; set; }
    public string? TravellingTime { get; set; }
    public string? AgencyName { get; set; }
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public string? GuestEmail { get; set; }
    public string? MobileCountryCode { get; set; }
    public string? MobileNumber { get; set; }
    public string? CountryCode { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? BookedFrom { get; set; }
    public string? ClientIPAddress { get; set; }
    public string? Device { get; set; }
    public string? SourceInfo { get; set; }
    /// <summary>
    /// BookingPrice and FinalFare are non-nullable decimals, so a missing value reads as 0 and
    /// cannot be told apart from a real zero.
    /// </summary>
    public decimal BookingPrice { get; set; }
    public decimal FinalFare { get; set; }
    public string? Currency { get; set; }
    public long TrainBookingId { get; set; }
    public int TransactionTypeId { get; set; }
}

/// <summary>
/// Each segment holds DepartDate and ArrivalDate as DateTime and, separately, formatted date and
/// time strings. Nothing here derives one set from the other, so both must be filled.
/// </summary>
public class TrainItinerarySegmentDTO
{
    /// <summary>
    /// SegmentNumber and TripCount default to 0 when the source gives no value.
    /// </summary>
    public int SegmentNumber { get; set; }
    public int TripCount { get; set; }
    public string? TravelDirection { get; set; }
    public string? RailSupplier { get; set; }
    public string? RailOperatingVendor { get; set; }
    public string? TrainNumber { get; set; }
    public string? SupplierPNR { get; set; }
    public string? Origin { get; set; }
    public string? Destination { get; set; }
    public string? OriginCity { get; set; }
    public string? OriginCode { get; set; }
    public string? OriginCountry { get; set; }
    public string? DestinationCity { get; set; }
    public string? DestinationCode { get; set; }
    public string? DestinationCountry { get; set; }
    public DateTime? DepartDate { get; set; }
    public DateTime? ArrivalDate { get; set; }
    public string? StartDateFormatted { get; set; }
    public string? StartTime { get; set; }
    public string? EndDateFormatted { get; set; }
    public string? EndTime { get; set; }
    public string? TravellingTime { get; set; }
    public string? TravelClass { get; set; }
    public string? FareBasis { get; set; }
    public string? PassengerType { get; set; }
    public string? BookingStatus { get; set; }
    public string? FareRules { get; set; }
    public string? PaymentMode { get; set; }
    public decimal FinalFare { get; set; }
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
}

/// <summary>
/// A passenger has FirstName and LastName as well as a single PassengerName, and this type does not
/// combine them. AgencyId here is long, while the header's AgencyId is int.
/// </summary>
public class TrainPassengerDTO
{
    public long PassengerId { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? PassengerName { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Email { get; set; }
    public string? BookedByUserName { get; set; }
    public long AgencyId { get; set; }
}

/// <summary>
/// One payment-gateway attempt for the booking.
/// </summary>
public class TrainPaymentDTO
{
    /// <summary>
    /// Amount is a non-nullable decimal, and PaymentDate is null when no date is recorded.
    /// </summary>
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

/// <summary>
/// Every amount is stored as given. NetAmount and TotalAmount are not worked out here from the base
/// fare, tax, markup or discounts, so their consistency depends on whoever fills the summary.
/// </summary>
public class TrainFareSummaryDTO
{
    public decimal BaseFare { get; set; }
    public decimal Tax { get; set; }
    public decimal Markup { get; set; }
    public decimal Discount { get; set; }
    public decimal ServiceCharge { get; set; }
    public decimal InstantDiscount { get; set; }
    public decimal ServiceTax { get; set; }
    public decimal PaymentGatewayCharge { get; set; }
    public decimal PromoCodeAmount { get; set; }
    public string? CouponCode { get; set; }
    public decimal RedeemPointAmount { get; set; }
    public decimal NetAmount { get; set; }
    public decimal TotalAmount { get; set; }
    /// <summary>
    /// Three separate currency codes are kept, so amounts here may not all be in one currency.
    /// </summary>
    public string? Currency { get; set; }
    public string? BaseCurrency { get; set; }
    public string? SupplierCurrency { get; set; }
    public string? PGReferenceNumber { get; set; }
}

/// <summary>
/// The VAT totals are double while the fare amounts are decimal, so adding one to the other in C#
/// needs an explicit cast.
/// </summary>
public class TrainVATSummaryDTO
{
    public double TotalInputVAT { get; set; }
    public double TotalOutputVAT { get; set; }
    public double SupplierVATAmount { get; set; }
    public double MarkupVATAmount { get; set; }
    public double PGVatAmount { get; set; }
}
