/*
 * XML-out commission settings per branch and agency: the header with its look-to-book and
 * booking-charge switches, and the booking-count ranges with their commission amounts.
 */
namespace Admin.DTO;

public class XMLOutCommissionSettingsDTO
{
    public long CommissionId { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public string? BranchName { get; set; }
    public string? AgencyName { get; set; }
    public bool EnableLookToBook { get; set; }
    public int SearchBillingCycle { get; set; }
    public int NoOfSearch { get; set; }
    public int MinNoOfBookings { get; set; }
    public double PenaltyAmount { get; set; }
    public bool EnableBookingCharge { get; set; }
    public int BookingBillingCycle { get; set; }
    public bool IsActive { get; set; }
    public List<BookingRangeCommissionDTO>? CommissionBookingRange { get; set; }
}

public class BookingRangeCommissionDTO
{
    public long CommissionId { get; set; }
    public int BookingStartRange { get; set; }
    public int BookingEndRange { get; set; }
    public double CommissionAmount { get; set; }
}
