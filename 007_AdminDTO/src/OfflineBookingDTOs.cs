/*
 * Carries the offline (manually entered) bookings of every product: the date filter and the row
 * of the shared transaction-queue list, the result each save step returns, the passenger step that
 * flight, hotel and transfer bookings share, and the header request of each product (flight with
 * its itinerary step, hotel, activity, package, and transfer with its more-info step). Strings
 * are declared nullable: the repositories send a null text field as an empty string.
 */
namespace Admin.DTO;

/// <summary>
/// Date window of an offline booking list. Either bound may be left out; the services then
/// default to the 30 days ending today.
/// </summary>
public class OfflineBookingListRequest
{
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
}

/// <summary>
/// One row of SelectOfflineTransactionQueueReport, mapped by column name.
/// </summary>
public class OfflineBookingListRow
{
    public string? TransactionType { get; set; }
    public long TransactionId { get; set; }
    public string? UserTransactionId { get; set; }
    public long BookingNo { get; set; }
    public string? Types { get; set; }
    public int ApiId { get; set; }
    public int BookingStatus { get; set; }
    public string? TransactionName { get; set; }
    public string? TransactionNameStatus { get; set; }
    public string? Employee { get; set; }
    public string? Customer { get; set; }
    public string? Date { get; set; }
    public decimal Fare { get; set; }
    public decimal Tax { get; set; }
    public decimal Charges { get; set; }
    public decimal Discount { get; set; }
    public decimal Total { get; set; }
    public DateTime? TransactionDate { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public int TransactionTypeId { get; set; }
    public int AgencyId { get; set; }
    public string? TotalAmount { get; set; }
    public string? User { get; set; }
    public string? ConfirmationNumber { get; set; }
    public string? AgencyName { get; set; }
    public string? UserProviderName { get; set; }
    public string? UserProviderCode { get; set; }
}

/// <summary>
/// Outcome of every offline save step. BookingId is the id the later steps attach to.
/// </summary>
public class OfflineBookingSaveResult
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public long BookingId { get; set; }
}

/// <summary>
/// Passengers of a saved offline booking header. The lead contact (phone, phone code, email) is
/// given once; the first passenger is the lead.
/// </summary>
public class OfflineBookingPassengersSaveRequest
{
    public long BookingId { get; set; }
    public string? LeadPhone { get; set; }
    public string? LeadPhoneCode { get; set; }
    public string? LeadEmail { get; set; }
    public List<OfflineBookingPassengerItem> Passengers { get; set; } = new();
}

/// <summary>
/// One passenger of an offline booking. PassengerType is 0, 1 or 2 (adult, child, infant).
/// </summary>
public class OfflineBookingPassengerItem
{
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public int PassengerType { get; set; }
    public string? PassportNumber { get; set; }
    public DateTime? PassportExpiryDate { get; set; }
    public string? Citizenship { get; set; }
}

/// <summary>
/// Header of an offline flight booking (InsertFlightBookingDetail). BookingStatus 1 is Booked and
/// 3 is Ticketed.
/// </summary>
public class OfflineFlightBookingSaveRequest
{
    public long FlightBookingId { get; set; }
    public bool IsDomestic { get; set; }
    public string? SupplierPNR { get; set; }
    public string? AirlinePNR { get; set; }
    public int BookingStatus { get; set; }
    public string? Remarks { get; set; }
    public int BookingType { get; set; }
    public string? StartPoint { get; set; }
    public string? EndPoint { get; set; }
    public DateTime TripDate { get; set; }
    public string? OperatingVender { get; set; }
    public int HapId { get; set; }
    public string? CustomerCode { get; set; }
    public int ApiId { get; set; }
}

/// <summary>
/// Flight segments of a saved offline flight booking, keyed by FlightBookingId.
/// </summary>
public class OfflineFlightItinerarySaveRequest
{
    public long FlightBookingId { get; set; }
    public List<OfflineFlightSegmentItem> Segments { get; set; } = new();
}

/// <summary>
/// One offline flight segment. Times are numbers such as 930 or 1430.
/// </summary>
public class OfflineFlightSegmentItem
{
    public string? FlightCode { get; set; }
    public string? FlightNumber { get; set; }
    public string? StartPoint { get; set; }
    public string? EndPoint { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public decimal DepartureTime { get; set; }
    public decimal ArrivalTime { get; set; }
    public int DepartureTerminal { get; set; }
    public int ArrivalTerminal { get; set; }
    public string? FlightClass { get; set; }
    public string? BaggageInfo { get; set; }
    public string? MealsInfo { get; set; }
}

/// <summary>
/// Header of an offline hotel booking (InsertOfflineHotelBookingDetail). Adult and child counts,
/// the cancellation date and the star rating travel as text.
/// </summary>
public class OfflineHotelBookingSaveRequest
{
    public int HotelBookingDetailId { get; set; }
    public string? PropertyName { get; set; }
    public string? VoucherNo { get; set; }
    public string? StaffName { get; set; }
    public string? HotelAddress { get; set; }
    public string? Destination { get; set; }
    public DateTime CheckInDate { get; set; }
    public DateTime CheckOutDate { get; set; }
    public int BookingStatus { get; set; }
    public DateTime DateOfIssue { get; set; }
    public string? CancellationDate { get; set; }
    public int NoOfRoom { get; set; }
    public int NoOfNights { get; set; }
    public string? NoOfAdult { get; set; }
    public string? NoOfChild { get; set; }
    public string? HotelEmail { get; set; }
    public string? HotelPhoneNumber { get; set; }
    public string? HotelImage { get; set; }
    public string? StarRating { get; set; }
    public string? SupplierReference { get; set; }
    public string? Pnr { get; set; }
    public DateTime BookingRelease { get; set; }
    public string? CustomerCode { get; set; }
}

/// <summary>
/// Header of an offline activity booking (InsertActivityBookingDetail).
/// </summary>
public class OfflineActivityBookingSaveRequest
{
    public long ActivityBookingId { get; set; }
    public long ActivityId { get; set; }
    public string? ActivityName { get; set; }
    public string? SupplierReference { get; set; }
    public string? ConfirmationNumber { get; set; }
    public DateTime ActivityDate { get; set; }
    public string? City { get; set; }
    public int NoOfAdult { get; set; }
    public int NoOfChild { get; set; }
    public int NoOfInfant { get; set; }
    public decimal AdultPrice { get; set; }
    public decimal ChildPrice { get; set; }
    public decimal TotalAmount { get; set; }
    public string? CurrencyCode { get; set; }
    public int BookingStatus { get; set; }
    public int ApiId { get; set; }
    public string? CustomerCode { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerEmail { get; set; }
    public string? CustomerPhone { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// Header of an offline package booking (InsertPackageBookingDetail).
/// </summary>
public class OfflinePackageBookingSaveRequest
{
    public long PackageBookingId { get; set; }
    public long PackageId { get; set; }
    public string? PackageName { get; set; }
    public string? Destination { get; set; }
    public string? SupplierReference { get; set; }
    public string? ConfirmationNumber { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public int NoOfNights { get; set; }
    public int NoOfAdult { get; set; }
    public int NoOfChild { get; set; }
    public int NoOfInfant { get; set; }
    public decimal PackagePrice { get; set; }
    public decimal Extras { get; set; }
    public decimal TotalAmount { get; set; }
    public string? CurrencyCode { get; set; }
    public int BookingStatus { get; set; }
    public int ApiId { get; set; }
    public string? CustomerCode { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerEmail { get; set; }
    public string? CustomerPhone { get; set; }
    public string? Remarks { get; set; }
}

/// <summary>
/// Header of an offline transfer booking (InsertTransfersBookingDetails). BookingStatus and
/// ReqType are text ("Booked", "Arrival").
/// </summary>
public class OfflineTransferBookingSaveRequest
{
    public int TransfersBookingId { get; set; }
    public long PaymentDetailId { get; set; }
    public string? PickUpPoint { get; set; }
    public string? DropOffPoint { get; set; }
    public DateTime TransferDate { get; set; }
    public string? VehicleName { get; set; }
    public string? ClientBookingReference { get; set; }
    public string? ApiBookingReference { get; set; }
    public decimal BookingPrice { get; set; }
    public string? CurrencyCode { get; set; }
    public string? Remarks { get; set; }
    public int PaxCount { get; set; }
    public DateTime PaymentDate { get; set; }
    public string? SupplierTelephoneNumber { get; set; }
    public string? ArrivingFlightNo { get; set; }
    public string? DepartingFlightNo { get; set; }
    public string? AOTnumber { get; set; }
    public string? DriverLanguage { get; set; }
    public string? BookingStatus { get; set; }
    public string? TransferCity { get; set; }
    public int NoOfAdult { get; set; }
    public int NoOfChild { get; set; }
    public string? SupplierNotes { get; set; }
    public string? ReqType { get; set; }
    public string? CustomerCode { get; set; }
    public int ApiId { get; set; }
    public string? ArrTravelCompany { get; set; }
    public string? DepTravelCompany { get; set; }
}

/// <summary>
/// Further details of a saved offline transfer booking (Insert_ItemMoreInformationForTransfers).
/// </summary>
public class OfflineTransfersMoreInfoSaveRequest
{
    public long TransfersBookingId { get; set; }
    public string? ItemCode { get; set; }
    public string? Description { get; set; }
    public string? MeetingPoint { get; set; }
    public string? TransferCondition { get; set; }
    public string? TransferType { get; set; }
    public string? Location { get; set; }
}
