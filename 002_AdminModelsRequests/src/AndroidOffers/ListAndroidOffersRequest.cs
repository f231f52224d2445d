/*
 * Offer list filter whose OnlyActive flag defaults to false when omitted.
 */
namespace Admin.Models.Requests.AndroidOffers;

public sealed class ListAndroidOffersRequest
{
    public bool OnlyActive { get; set; }
}
