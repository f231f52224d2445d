/*
 * Holds three plain data carriers with no behaviour of their own. One is a mutable field bag for a
 * flight action. The other two use init-only properties for cancellations and booking status
 * changes, so their values are fixed once built.
 */
namespace Admin.Repository.FlightBooking;

/// <summary>
/// Raw field bag for a flight action. List fields hold several source values.
/// </summary>
public sealed class FlightActionRawContext
{
    public int Api { get; set; }
    /// <summary>
    /// Starts as an empty list, so readers can iterate it without a null check even when no source
    /// value was added.
    /// </summary>
    public List<int> TicketStatuses { get; set; } = new();
    public int PackageType { get; set; }
    public int PaxCount { get; set; }
    public int ReissuedPaxCount { get; set; }
    public int BookingCustomerType { get; set; }
    public bool IsParent { get; set; }
    public long TransactionTypeDetailId { get; set; }
    public DateTime? BHTransactionDate { get; set; }
    public DateTime? TransactionDate { get; set; }
    public bool AmendPaid16 { get; set; }
    public bool AmendPaid40 { get; set; }
}

/// <summary>
/// Properties are init-only, so values are set in an object initializer and cannot change after
/// construction.
/// </summary>
public sealed class FlightCancellationContext
{
    public int TransactionStatus { get; init; }
    public int PaymentMode { get; init; }
    public int HapId { get; init; }
    public string? Currency { get; init; }
    public decimal TotalAmount { get; init; }
}

/// <summary>
/// Carries the details of a pre-booking status change.
/// </summary>
public sealed class BookingStatusChange
{
    public long TransactionId { get; init; }
    public long FlightBookingId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string? Remarks { get; init; }
    public decimal RefundAmount { get; init; }
    /// <summary>
    /// Defaults to an empty string rather than null, unlike the other text fields in this class.
    /// </summary>
    public string ModifiedBy { get; init; } = string.Empty;
    public string? Email { get; init; }
    public int TransactionStatus { get; init; }
}
