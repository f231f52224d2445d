/*
 * Single integer day count, zero when omitted and not range-checked.
 */
namespace Admin.Models.Requests.PayLater;

public sealed class AutoTicketDaysRequest
{
    public int Days { get; set; }
}
