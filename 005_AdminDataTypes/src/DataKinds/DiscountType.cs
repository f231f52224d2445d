/*
 * Discount scope levels 1 to 3, numbered like MarkupType's matching scopes.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum DiscountType
    {
        GenralDiscount = 1,
        SupplireWiseDiscount = 2,
        DestinationWiseDiscount = 3
    }
}
