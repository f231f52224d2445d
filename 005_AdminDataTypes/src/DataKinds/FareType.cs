/*
 * Discount is -1 and Markup 1, so the cast value works as a sign; 0 is neither.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum FareType
    {
        Discount = -1,
        Markup = 1
    }
}
