/*
 * Featured hotel deals filter with one optional, unvalidated Region string.
 */
namespace Admin.Models.Requests.FeaturedHotelDeals;

public sealed class ListFeaturedHotelDealsRequest
{
    public string? Region { get; set; }
}
