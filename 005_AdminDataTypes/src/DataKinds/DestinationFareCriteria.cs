/*
 * Destination fare rule criteria numbered 1 to 11 without gaps; the last three narrow from country
 * to city to property.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum DestinationFareCriteria
    {
        RBDS = 1,
        SalesDate = 2,
        TravelDate = 3,
        AdvancePurchaseValidity = 4,
        KSASectorFilter = 5,
        FlightNumber = 6,
        CodeShareFlights = 7,
        MarketingChannel = 8,
        Country = 9,
        CountryAndCity = 10,
        CountryCityProperty = 11
    }
}
