/*
 * The admin detail view of one flight booking, as FlightBookingRepository assembles it: header,
 * itinerary segments, passengers, payment-gateway attempts, the fare summary (from the first
 * payment row, else from passenger and header totals), extras, GST lines, VAT totals, paid seats,
 * meals, baggage, special services, ancillaries, per-passenger-type fares and the edit history.
 * Every section starts filled (an empty header, empty lists) so a partly loaded booking still
 * reads safely; Vat stays null when the transaction has no VAT row.
 */
namespace Admin.DTO;

public class FlightBookingDetailDTO
{
    /// <summary>
    /// Set by default, so a booking that failed to load still has a header with TransactionId 0 and
    /// null texts; test such values, not null, to tell whether a header was found.
    /// </summary>
    public FlightBookingHeaderDTO Header { get; set; } = new();
    public List<FlightItinerarySegmentDTO> Itinerary { get; set; } = new();
    public List<FlightPassengerDTO> Passengers { get; set; } = new();
    public List<FlightPaymentDTO> Payments { get; set; } = new();
    /// <summary>
    /// Also set by default: an unfilled summary reads as all-zero amounts with a null Currency,
    /// which looks the same as a real zero fare.
    /// </summary>
    public FlightFareSummaryDTO FareSummary { get; set; } = new();
    public List<FlightExtraItemDTO> Extras { get; set; } = new();
    public List<FlightGSTItemDTO> Gst { get; set; } = new();
    /// <summary>
    /// Unlike the lists and the summary, this must be null-checked before its totals are read.
    /// </summary>
    public FlightVATSummaryDTO? Vat { get; set; }
    public List<FlightSeatItemDTO> Seats { get; set; } = new();
    public List<FlightMealItemDTO> Meals { get; set; } = new();
    public List<FlightBaggageItemDTO> Baggage { get; set; } = new();
    public List<FlightSSRItemDTO> SpecialServices { get; set; } = new();
    public List<FlightAncillaryItemDTO> Ancillary { get; set; } = new();
    public List<FlightIndividualFareDTO> IndividualFares { get; set; } = new();
    public List<FlightEditHistoryItemDTO> EditHistory { get; set; } = new();
}

public class FlightBookingHeaderDTO
{
    public long TransactionId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public long FlightBookingId { get; set; }
    public string? UserTransactionId { get; set; }
    public int TransactionStatus { get; set; }
    public string? TransactionStatusName { get; set; }
    public string? Property { get; set; }
    public string? AccountCode { get; set; }
    public string? ApiName { get; set; }
    public string? PccHapName { get; set; }
    public string? SupplierPNR { get; set; }
    public string? AirlinePNR { get; set; }
    public string? AirlineName { get; set; }
    public string? AirlineCode { get; set; }
    public string? GuestEmail { get; set; }
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public string? AgencyName { get; set; }
    public string? MobileCountryCode { get; set; }
    public string? MobileNumber { get; set; }
    public DateTime? TransactionDate { get; set; }
    public string? BookingType { get; set; }
    public string? Origin { get; set; }
    public string? Destination { get; set; }
    /// <summary>
    /// Spelled OrginCode here, while FlightItinerarySegmentDTO uses OriginCode; keep each spelling
    /// as it stands when mapping or binding by name.
    /// </summary>
    public string? OrginCode { get; set; }
    public string? DestinationCode { get; set; }
    public DateTime? StartDate { get; set; }
    /// <summary>
    /// StartTime and EndTime are text, not TimeSpan, so combining them with StartDate or EndDate
    /// needs parsing first.
    /// </summary>
    public string? StartTime { get; set; }
    public DateTime? EndDate { get; set; }
    public string? EndTime { get; set; }
    public string? BookedFrom { get; set; }
    public string? ClientIPAddress { get; set; }
    public string? DeviceUsed { get; set; }
    public string? BookingThrough { get; set; }
    public string? CustomerRemark { get; set; }
    public DateTime? LastTicketDate { get; set; }
    public string? FareType { get; set; }
    public string? PccDetail { get; set; }
    /// <summary>
    /// Non-nullable, so a missing total reads as 0, whereas FlightPassengerDTO keeps a null amount
    /// apart from zero.
    /// </summary>
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
    public string? BookedBy { get; set; }
    public string? TicketedBy { get; set; }
    public int TransactionTypeId { get; set; }
}

public class FlightItinerarySegmentDTO
{
    /// <summary>
    /// An int, while seat, meal, baggage and SSR rows name their segment in a text Segment field,
    /// so joining those rows to a segment needs a conversion.
    /// </summary>
    public int SegmentNumber { get; set; }
    public string? AirlineCode { get; set; }
    public string? AirlineName { get; set; }
    public string? FlightNumber { get; set; }
    public string? OriginCode { get; set; }
    public string? OriginName { get; set; }
    public string? DestinationCode { get; set; }
    public string? DestinationName { get; set; }
    /// <summary>
    /// Full DateTime? values, unlike the header's separate text times.
    /// </summary>
    public DateTime? DepartureTime { get; set; }
    public DateTime? ArrivalTime { get; set; }
    public string? BookingClass { get; set; }
    public string? Cabin { get; set; }
    public string? FareBasis { get; set; }
    public string? Status { get; set; }
    public string? AirlinePNR { get; set; }
    public string? OperatingCarrier { get; set; }
    public string? AircraftType { get; set; }
    public string? Baggage { get; set; }
    public string? Duration { get; set; }
}

public class FlightPassengerDTO
{
    public long PassengerId { get; set; }
    public string? PaxType { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public string? Gender { get; set; }
    public string? Nationality { get; set; }
    public string? PassportNumber { get; set; }
    public DateTime? PassportExpiry { get; set; }
    public string? TicketNumber { get; set; }
    public string? TicketStatus { get; set; }
    public string? Email { get; set; }
    public string? MobileNumber { get; set; }
    public string? FrequentFlyerNumber { get; set; }
    public string? FrequentFlyerAirline { get; set; }
    /// <summary>
    /// Nullable, so null stays distinct from a zero fare. LINQ Sum over decimal? skips nulls:
    /// totals of 100, null and 50 sum to 150, and the missing amount is not flagged.
    /// </summary>
    public decimal? FareAmount { get; set; }
    public decimal? TaxAmount { get; set; }
    public decimal? TotalAmount { get; set; }
}

/// <summary>
/// One payment-gateway attempt for the booking.
/// </summary>
public class FlightPaymentDTO
{
    public long PaymentId { get; set; }
    public DateTime? PaymentDate { get; set; }
    public string? PaymentMode { get; set; }
    public string? PaymentGatewayName { get; set; }
    public string? TransactionReference { get; set; }
    public string? Status { get; set; }
    /// <summary>
    /// Non-nullable, so a payment row always contributes a number, 0 when the amount was absent.
    /// </summary>
    public decimal Amount { get; set; }
    public string? Currency { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// Every amount defaults to 0 and Currency to null. All of them are decimal, so they combine with
/// the payment and passenger amounts without conversion.
/// </summary>
public class FlightFareSummaryDTO
{
    public decimal BaseFare { get; set; }
    public decimal Tax { get; set; }
    public decimal Markup { get; set; }
    public decimal Discount { get; set; }
    public decimal ServiceCharge { get; set; }
    public decimal SupplierCommission { get; set; }
    public decimal NetAmount { get; set; }
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
}

public class FlightExtraItemDTO
{
    public string? ItemName { get; set; }
    public string? Description { get; set; }
    public string? PassengerName { get; set; }
    /// <summary>
    /// Non-nullable here, unlike seats, meals and baggage, where a row can carry a null Amount.
    /// </summary>
    public decimal Amount { get; set; }
    public string? Currency { get; set; }
}

public class FlightGSTItemDTO
{
    public string? PassengerName { get; set; }
    public string? GstNumber { get; set; }
    public string? CompanyName { get; set; }
    public string? Address { get; set; }
    /// <summary>
    /// Null when no amount was recorded, as distinct from a GST amount of zero.
    /// </summary>
    public decimal? GstAmount { get; set; }
}

/// <summary>
/// VAT totals of the transaction; MealInputVAT is summed over every VAT row.
/// </summary>
public class FlightVATSummaryDTO
{
    /// <summary>
    /// The VAT totals are double, while every other amount in the detail is decimal. C# has no
    /// implicit conversion between the two, so adding VAT to a fare needs an explicit cast. Double
    /// also carries binary rounding: 0.1 + 0.2 gives 0.30000000000000004.
    /// </summary>
    public double TotalInputVAT { get; set; }
    public double TotalOutputVAT { get; set; }
    public double SupplierVATAmount { get; set; }
    public double MarkupVATAmount { get; set; }
    public double PGVatAmount { get; set; }
    public double MealInputVAT { get; set; }
}

public class FlightSeatItemDTO
{
    public string? PassengerName { get; set; }
    /// <summary>
    /// Text, so matching a seat to an itinerary segment depends on comparing this string with
    /// segment data.
    /// </summary>
    public string? Segment { get; set; }
    public string? SeatNumber { get; set; }
    public decimal? Amount { get; set; }
    public string? Currency { get; set; }
}

public class FlightMealItemDTO
{
    public string? PassengerName { get; set; }
    public string? Segment { get; set; }
    public string? MealCode { get; set; }
    public string? MealName { get; set; }
    public decimal? Amount { get; set; }
    public string? Currency { get; set; }
}

public class FlightBaggageItemDTO
{
    public string? PassengerName { get; set; }
    public string? Segment { get; set; }
    public string? BaggageType { get; set; }
    /// <summary>
    /// Text, so any unit stays inside the string, and comparing or totalling weights needs parsing.
    /// </summary>
    public string? Weight { get; set; }
    public decimal? Amount { get; set; }
    public string? Currency { get; set; }
}

public class FlightSSRItemDTO
{
    public string? PassengerName { get; set; }
    public string? Segment { get; set; }
    /// <summary>
    /// SSR rows carry a Status but no amount or currency, so they add nothing to any money total.
    /// </summary>
    public string? SsrCode { get; set; }
    public string? SsrDescription { get; set; }
    public string? Status { get; set; }
}

public class FlightAncillaryItemDTO
{
    public long AncillaryId { get; set; }
    public string? AncillaryType { get; set; }
    public string? AncillaryRemark { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string? CreatedBy { get; set; }
}

/// <summary>
/// Fare of one passenger type (GetFlightIndividualFareDetails); PassengerType is the numeric code.
/// </summary>
public class FlightIndividualFareDTO
{
    /// <summary>
    /// A numeric code, while FlightPassengerDTO.PaxType is text, so matching a passenger to its
    /// fare row needs a mapping between the two forms.
    /// </summary>
    public int PassengerType { get; set; }
    public string? PassengerTypeName { get; set; }
    public int PaxCount { get; set; }
    public decimal BaseFare { get; set; }
    public decimal Tax { get; set; }
    public decimal Markup { get; set; }
    public decimal Discount { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal SupplierCommission { get; set; }
    public string? Currency { get; set; }
}

public class FlightEditHistoryItemDTO
{
    public long Id { get; set; }
    public string? ActionPerformed { get; set; }
    public string? TransactionName { get; set; }
    public string? ModifiedBy { get; set; }
    /// <summary>
    /// Nullable; OrderBy on this with the default comparer puts entries with a null ModifiedOn
    /// first in ascending order.
    /// </summary>
    public DateTime? ModifiedOn { get; set; }
    public string? Remarks { get; set; }
}
