/*
 * The admin detail view of one transfer booking, as TransferBookingRepository assembles it:
 * header, itinerary segments, passengers, payment-gateway attempts, GST lines, VAT totals and a
 * fare summary built from the header. Every section starts filled (an empty header, empty lists)
 * so a partly loaded booking still reads safely; Vat stays null when the transaction has no VAT
 * row.
 */
namespace Admin.DTO;

/// <summary>
/// Vat is the only nullable section, and code reading VAT must test for null. FareSummary, unlike
/// the others, starts as an empty instance whose amounts are 0.
/// </summary>
public class TransferBookingDetailDTO
{
    public TransferBookingHeaderDTO Header { get; set; } = new();
    public List<TransferItinerarySegmentDTO> Itinerary { get; set; } = new();
    public List<TransferPassengerDTO> Passengers { get; set; } = new();
    public List<TransferPaymentDTO> Payments { get; set; } = new();
    public List<TransferGSTItemDTO> Gst { get; set; } = new();
    public TransferVATSummaryDTO? Vat { get; set; }
    public TransferFareSummaryDTO FareSummary { get; set; } = new();
}

/// <summary>
/// PassengerCount is kept beside AdultCount and ChildCount, and nothing here checks that the two
/// counts add up to it.
/// </summary>
public class TransferBookingHeaderDTO
{
    public long TransactionId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public string? UserTransactionId { get; set; }
    public int TransactionStatus { get; set; }
    public string? TransactionStatusName { get; set; }
    public string? Property { get; set; }
    public string? ApiName { get; set; }
    public string? PccHapName { get; set; }
    public string? ConfirmationNumber { get; set; }
    public string? VehicleName { get; set; }
    public string? Location { get; set; }
    public string? PickUpPoint { get; set; }
    public string? DropOffPoint { get; set; }
    public string? RequestType { get; set; }
    public int PassengerCount { get; set; }
    public int AdultCount { get; set; }
    public int ChildCount { get; set; }
    public string? Luggage { get; set; }
    /// <summary>
    /// TransactionDate, TransferDate and, further down, CancellationDate are nullable, so an absent
    /// date is null rather than a default value.
    /// </summary>
    public DateTime? TransactionDate { get; set; }
    public DateTime? TransferDate { get; set; }
    public string? DepartingFlightNo { get; set; }
    public string? ArrivingFlightNo { get; set; }
    public string? DepTravelCompany { get; set; }
    public string? ArrTravelCompany { get; set; }
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public string? AgencyName { get; set; }
    public string? AccountNumber { get; set; }
    public string? GuestEmail { get; set; }
    public string? MobileNumber { get; set; }
    public string? SecMobileNumber { get; set; }
    public string? BookedFrom { get; set; }
    public string? ClientIPAddress { get; set; }
    public string? DeviceUsed { get; set; }
    public string? BookingThrough { get; set; }
    public DateTime? CancellationDate { get; set; }
    public string? CustomerRemark { get; set; }
    public string? SpecialRequest { get; set; }
    /// <summary>
    /// BookingPrice and TotalAmount are non-nullable decimals, so a value missing from the source
    /// reads as 0.
    /// </summary>
    public decimal BookingPrice { get; set; }
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
    public string? BookedBy { get; set; }
    public int TransactionTypeId { get; set; }
}

/// <summary>
/// Amount is a nullable decimal, unlike the header amounts, so a segment can show no amount (null)
/// as distinct from a zero amount.
/// </summary>
public class TransferItinerarySegmentDTO
{
    public int SegmentNumber { get; set; }
    public string? VehicleName { get; set; }
    public string? VehicleType { get; set; }
    public string? PickUpPoint { get; set; }
    public string? DropOffPoint { get; set; }
    /// <summary>
    /// Pick-up and drop-off times are nullable DateTime values, each carrying the date and the time
    /// in one field.
    /// </summary>
    public DateTime? PickUpDateTime { get; set; }
    public DateTime? DropOffDateTime { get; set; }
    public string? FlightNumber { get; set; }
    public string? AirlineName { get; set; }
    public int PassengerCount { get; set; }
    public string? Luggage { get; set; }
    public decimal? Amount { get; set; }
    public string? Currency { get; set; }
    public string? Status { get; set; }
}

/// <summary>
/// IsLead is a plain flag on each passenger, and nothing in this type limits it to a single
/// passenger of the booking.
/// </summary>
public class TransferPassengerDTO
{
    public long PassengerId { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? PaxType { get; set; }
    public bool IsLead { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public string? Nationality { get; set; }
    public string? Email { get; set; }
    public string? MobileNumber { get; set; }
}

/// <summary>
/// One payment-gateway attempt for the booking.
/// </summary>
public class TransferPaymentDTO
{
    /// <summary>
    /// Amount is a non-nullable decimal that defaults to 0, and PaymentDate is null when no date is
    /// recorded.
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
/// GstAmount is a nullable decimal, so a GST line may carry company details with no amount.
/// </summary>
public class TransferGSTItemDTO
{
    public string? PassengerName { get; set; }
    public string? GstNumber { get; set; }
    public string? CompanyName { get; set; }
    public string? Address { get; set; }
    public decimal? GstAmount { get; set; }
}

/// <summary>
/// These totals are double while the transfer's money fields are decimal, so adding them together
/// in C# needs an explicit cast.
/// </summary>
public class TransferVATSummaryDTO
{
    public double TotalInputVAT { get; set; }
    public double TotalOutputVAT { get; set; }
    public double SupplierVATAmount { get; set; }
    public double MarkupVATAmount { get; set; }
    public double PGVatAmount { get; set; }
}

/// <summary>
/// Built from the header: BaseFare is the booking price, Net and Total the header total.
/// </summary>
public class TransferFareSummaryDTO
{
    /// <summary>
    /// Only these four values are kept, with no tax, markup or discount breakdown, and the amounts
    /// default to 0 until set.
    /// </summary>
    public decimal BaseFare { get; set; }
    public decimal NetAmount { get; set; }
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
}
