/*
 * Offer list filter whose OnlyActive flag defaults to false when omitted.
 */
namespace Admin.Models.Requests.IphoneOffers;

public sealed class ListIphoneOffersRequest
{
    public bool OnlyActive { get; set; }
}
