/*
 * Filter for listing hotel masters, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.HotelMasters;

public sealed class ListHotelMasterRequest
{
    public bool OnlyActive { get; set; }
}
