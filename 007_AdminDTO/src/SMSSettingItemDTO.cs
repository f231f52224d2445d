/*
 * Carries one SMS charge setting with an int id; the same item is listed and posted to save.
 */
namespace Admin.DTO;

public class SMSSettingItemDTO
{
    public int Id { get; set; }
    public double SMSCharge { get; set; }
    public double ReminderSMSChrage { get; set; }
    public string? Currency { get; set; }
    public int SchedulerHours { get; set; }
    public bool IsMultiCity { get; set; }
}
