/*
 * Filter for listing the transport tabs of one transport master, with an OnlyActive flag.
 */
namespace Admin.Models.Requests.TransportTabs;

public sealed class ListTransportTabRequest
{
    public long TransportMasterId { get; set; }
    public bool OnlyActive { get; set; }
}
