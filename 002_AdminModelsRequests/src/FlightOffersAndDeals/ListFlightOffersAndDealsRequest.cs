/*
 * Optional SubDomineId filter, which is null when no id is supplied.
 */
namespace Admin.Models.Requests.FlightOffersAndDeals;

public sealed class ListFlightOffersAndDealsRequest
{
    public int? SubDomineId { get; set; }
}
