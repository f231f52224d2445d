/*
 * Markup scope levels 1 to 3, numbered like DiscountType's matching scopes.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum MarkupType
    {
        GenralMarkup = 1,
        SupplireWiseMarkup = 2,
        DestinationWiseMarkup = 3
    }
}
