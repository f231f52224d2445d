/*
 * The admin detail view of one hotel booking, as HotelBookingRepository assembles it: header,
 * rooms, guests, payment-gateway attempts, extras, GST lines, VAT totals and a fare summary
 * derived from the rooms. Every section starts filled (an empty header, empty lists) so a partly
 * loaded booking still reads safely; Vat stays null when the transaction has no VAT row.
 */
namespace Admin.DTO;

/// <summary>
/// Each list starts empty, but every setter is public, so a caller can still put null into a
/// section; only Vat is declared nullable.
/// </summary>
public class HotelBookingDetailDTO
{
    /// <summary>
    /// A fresh header has every id at 0 and every text field null, so a TransactionId of 0 marks a
    /// header that was never filled.
    /// </summary>
    public HotelBookingHeaderDTO Header { get; set; } = new();
    public List<HotelBookingRoomDTO> Rooms { get; set; } = new();
    public List<HotelGuestDTO> Guests { get; set; } = new();
    public List<HotelPaymentDTO> Payments { get; set; } = new();
    public List<HotelExtraItemDTO> Extras { get; set; } = new();
    public List<HotelGSTItemDTO> Gst { get; set; } = new();
    /// <summary>
    /// This is the only section declared nullable, so readers must check it for null before reading
    /// any VAT total.
    /// </summary>
    public HotelVATSummaryDTO? Vat { get; set; }
    /// <summary>
    /// Unlike the header, this is filled from the rooms and is not a copy of any one stored row.
    /// </summary>
    public HotelFareSummaryDTO FareSummary { get; set; } = new();
}

public class HotelBookingHeaderDTO
{
    /// <summary>
    /// This numeric key sits beside UserTransactionId, a separate text reference; nothing here
    /// links or converts one to the other.
    /// </summary>
    public long TransactionId { get; set; }
    public long HotelBookingId { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public string? UserTransactionId { get; set; }
    /// <summary>
    /// This is the numeric status code, and TransactionStatusName carries its display text; the
    /// class holds both and does no mapping between them.
    /// </summary>
    public int TransactionStatus { get; set; }
    public string? TransactionStatusName { get; set; }
    public string? HotelName { get; set; }
    public string? HotelAddress { get; set; }
    public string? HotelCity { get; set; }
    public string? HotelCountry { get; set; }
    /// <summary>
    /// StarRating is held as text, so sorting or comparing ratings needs parsing first.
    /// </summary>
    public string? StarRating { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Email { get; set; }
    public string? ApiName { get; set; }
    public string? PccHapName { get; set; }
    public string? SupplierPNR { get; set; }
    public string? ConfirmationNumber { get; set; }
    public string? CustomConfirmationNumber { get; set; }
    public int AgencyId { get; set; }
    public int IATABranchId { get; set; }
    public string? AgencyName { get; set; }
    public string? GuestEmail { get; set; }
    public string? MobileCountryCode { get; set; }
    public string? MobileNumber { get; set; }
    public DateTime? TransactionDate { get; set; }
    public DateTime? CheckInDate { get; set; }
    public DateTime? CheckOutDate { get; set; }
    /// <summary>
    /// NoOfNights is stored as its own value and is not worked out from CheckInDate and
    /// CheckOutDate, so nothing here keeps them in step.
    /// </summary>
    public int NoOfNights { get; set; }
    public int NoOfRooms { get; set; }
    public int NoOfAdult { get; set; }
    public int NoOfChild { get; set; }
    public string? RoomType { get; set; }
    public string? MealPlan { get; set; }
    public string? BookedFrom { get; set; }
    public string? ClientIPAddress { get; set; }
    public string? DeviceUsed { get; set; }
    public string? BookingThrough { get; set; }
    public DateTime? CancellationDate { get; set; }
    public string? CustomerRemark { get; set; }
    public string? SpecialRequest { get; set; }
    /// <summary>
    /// This is the header's own total in Currency; the fare summary uses it only when the rooms
    /// give no total.
    /// </summary>
    public decimal TotalAmount { get; set; }
    public string? Currency { get; set; }
    public string? BookedBy { get; set; }
    public int TransactionTypeId { get; set; }
}

public class HotelBookingRoomDTO
{
    /// <summary>
    /// Guests are held in a flat list rather than under their room, so they are matched to a room
    /// through equal RoomNumber values.
    /// </summary>
    public int RoomNumber { get; set; }
    public string? RoomType { get; set; }
    public string? RoomCategory { get; set; }
    public string? BedType { get; set; }
    public string? MealPlan { get; set; }
    public int Adults { get; set; }
    public int Children { get; set; }
    public DateTime? CheckIn { get; set; }
    public DateTime? CheckOut { get; set; }
    public int Nights { get; set; }
    public decimal RoomFare { get; set; }
    /// <summary>
    /// Null when the room row carries no tax; the fare summary counts it as 0.
    /// </summary>
    public decimal? Tax { get; set; }
    public decimal TotalFare { get; set; }
    public string? Currency { get; set; }
    public string? Status { get; set; }
    public string? CancellationPolicy { get; set; }
}

public class HotelGuestDTO
{
    public long GuestId { get; set; }
    /// <summary>
    /// Matches HotelBookingRoomDTO.RoomNumber; a guest whose number has no room entry stays in
    /// Guests but under no room.
    /// </summary>
    public int RoomNumber { get; set; }
    public string? Title { get; set; }
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? PaxType { get; set; }
    public string? Nationality { get; set; }
    public DateTime? DateOfBirth { get; set; }
    public bool IsLead { get; set; }
}

/// <summary>
/// One payment-gateway attempt for the booking.
/// </summary>
public class HotelPaymentDTO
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

public class HotelExtraItemDTO
{
    public string? ItemName { get; set; }
    public string? Description { get; set; }
    public string? GuestName { get; set; }
    public decimal Amount { get; set; }
    public string? Currency { get; set; }
}

public class HotelGSTItemDTO
{
    public string? GuestName { get; set; }
    public string? GstNumber { get; set; }
    public string? CompanyName { get; set; }
    public string? Address { get; set; }
    /// <summary>
    /// Nullable, so a GST line with no amount stays apart from one whose amount is zero.
    /// </summary>
    public decimal? GstAmount { get; set; }
}

/// <summary>
/// VAT figures are double while every other amount in this view is decimal, so mixing them needs an
/// explicit cast.
/// </summary>
public class HotelVATSummaryDTO
{
    public double TotalInputVAT { get; set; }
    public double TotalOutputVAT { get; set; }
    public double SupplierVATAmount { get; set; }
    public double MarkupVATAmount { get; set; }
    public double PGVatAmount { get; set; }
}

/// <summary>
/// Totals derived from the rooms, falling back to the header amount.
/// </summary>
public class HotelFareSummaryDTO
{
    public decimal BaseFare { get; set; }
    public decimal Tax { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal NetAmount { get; set; }
    public string? Currency { get; set; }
}
