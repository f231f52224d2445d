/*
 * App-download rewards: a loyalty-point setting and a discount-code setting, each valid between two
 * dates and switchable on or off. The same shapes are read and posted back to save.
 */
namespace Admin.DTO;

public class AppDownloadLoyaltyDTO
{
    public long AppDownloadLoyaltyId { get; set; }
    public int LoyaltyPoint { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public bool IsActive { get; set; }
}

public class AppDownloadDiscountDTO
{
    public long AppCoponDiscountId { get; set; }
    public string? Code { get; set; }
    public double Discount { get; set; }
    public int NoOfBookings { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public bool IsActive { get; set; }
}
