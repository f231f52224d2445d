/*
 * Filter for listing the booking statuses of one property.
 */
namespace Admin.Models.Requests.BookingStatusManagement;

public sealed class ListBookingStatusManagementRequest
{
    public int PropertyId { get; set; }
}
