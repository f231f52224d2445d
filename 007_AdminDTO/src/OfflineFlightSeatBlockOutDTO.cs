/*
 * Describes a pre-purchased (blocked-out) airline seat deal: the deal as the list and by-id reads
 * return it, the save request, which carries the same fields, and the save result that echoes the
 * deal id. The refundable flag is stored in the FareRules column, and the image in OfflineImage.
 */
namespace Admin.DTO;

public class OfflineFlightSeatBlockOutDTO
{
    public long DealID { get; set; }
    public string? DealName { get; set; }
    public string? DealDescription { get; set; }
    public string? AirlineCode { get; set; }
    public string? DealRules { get; set; }
    public string? Source { get; set; }
    public string? Destination { get; set; }
    public string? CabinType { get; set; }
    public string? RBD { get; set; }
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    public double AdultRate { get; set; }
    public double ChildRate { get; set; }
    public double InfantRate { get; set; }
    public int BlockOutSeats { get; set; }
    public bool IsActive { get; set; }
    public bool IsRoundTrip { get; set; }
    public string? GroupPnr { get; set; }
    public string? BlackoutDates { get; set; }
    public bool IsRefundable { get; set; }
    public string? BaggageAllowance { get; set; }
    public string? OnwardStartTime { get; set; }
    public string? OnwardEndTime { get; set; }
    public string? ReturnStartTime { get; set; }
    public string? ReturnEndTime { get; set; }
    public string? Image { get; set; }
    public bool OnwardNextDayArrival { get; set; }
    public bool ReturnNextDayArrival { get; set; }
    public string? OnwardTotalDuration { get; set; }
    public string? ReturnTotalDuration { get; set; }
    public int OnwardFlightNo { get; set; }
    public int ReturnFlightNo { get; set; }
    public string? FareRuleDescription { get; set; }
}

/// <summary>
/// The save sends every deal field; a DealID of zero or less creates a deal.
/// </summary>
public class OfflineFlightSeatBlockOutSaveRequest : OfflineFlightSeatBlockOutDTO
{
}

public class OfflineFlightSeatBlockOutSaveResult
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public long DealID { get; set; }
}
