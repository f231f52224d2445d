/*
 * Featured flight deals filter with one optional, unvalidated Region string.
 */
namespace Admin.Models.Requests.FeaturedFlightDeals;

public sealed class ListFeaturedFlightDealsRequest
{
    public string? Region { get; set; }
}
