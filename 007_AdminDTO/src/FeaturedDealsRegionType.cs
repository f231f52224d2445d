/*
 * The transaction type that picks the featured-deals region list (GetAllFeaturedDealsRegionList
 * @TransactionType) for the flight and the hotel deals screens.
 */
using Admin.DataTypes.DataKinds;

namespace Admin.DTO;

public static class FeaturedDealsRegionType
{
    public const int FeatureFlightDeals = (int)TransactionType.Flight;
    public const int FeaturedHotelDeals = (int)TransactionType.Hotel;
}
