/*
 * Filter for listing the hotel tabs of one hotel master, with an OnlyActive flag.
 */
namespace Admin.Models.Requests.HotelTabs;

public sealed class ListHotelTabRequest
{
    public long HotelMasterId { get; set; }
    public bool OnlyActive { get; set; }
}
