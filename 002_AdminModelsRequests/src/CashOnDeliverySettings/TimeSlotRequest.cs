/*
 * Time slot with a long id and a capacity, its from and to times kept as strings that are not
 * parsed or validated here.
 */
namespace Admin.Models.Requests.CashOnDeliverySettings;

public sealed class TimeSlotRequest
{
    public long TimeId { get; set; }
    public string FromTime { get; set; } = string.Empty;
    public string ToTime { get; set; } = string.Empty;
    public int Capacity { get; set; }
}
