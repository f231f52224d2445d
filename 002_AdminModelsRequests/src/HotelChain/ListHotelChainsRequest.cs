/*
 * Filter for listing hotel chains, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.HotelChain;

public sealed class ListHotelChainsRequest
{
    public bool OnlyActive { get; set; }
}
