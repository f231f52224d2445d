/*
 * Dashboard filter for bookings by status, taking a transaction type string and a day count.
 */
namespace Admin.Models.Requests.Dashboard;

public sealed class BookingsByStatusRequest
{
    public string? TransTyp { get; set; }
    public int InitialLoadDays { get; set; }
}
