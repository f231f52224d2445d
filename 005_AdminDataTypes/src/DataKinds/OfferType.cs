/*
 * Offer categories from SpecialOffer at 0, the default, through 6.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum OfferType
    {
        SpecialOffer = 0,
        Trend = 1,
        Cruises = 2,
        HalalBooking = 3,
        Footballmatch = 4,
        Event = 5,
        HomeCountryHotels = 6
    }
}
