/*
 * Filter for listing bus stops, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.BusStop;

public sealed class ListBusStopsRequest
{
    public bool OnlyActive { get; set; }
}
