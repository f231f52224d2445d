/*
 * Defines the tax-target and tax-party enums, both numbered from 1, so the default value 0 matches
 * no member.
 */
namespace Admin.DTO
{
    public enum TaxAppliedOn
    {
        TripBaseAmount = 1,
        Markup = 2,
        PaymentGatewayCharge = 3,
        Baggage = 4,
        Seat = 5,
        Meal = 6
    }

    public enum TaxManagementType
    {
        Customer = 1,
        Supplier = 2
    }
}
