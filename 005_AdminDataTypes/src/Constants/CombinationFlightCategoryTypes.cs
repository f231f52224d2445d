/*
 * Fare source pairs for combined flights, each value joining two three-letter source codes in a
 * fixed order, so GDSLCC and LCCGDS are different values.
 */
namespace Admin.DataTypes.Constants;

public struct CombinationFlightCategoryTypes
{
    public const string GDSGDS = "GDSGDS";
    public const string GDSLCC = "GDSLCC";
    public const string LCCGDS = "LCCGDS";
    public const string LCCLCC = "LCCLCC";
    public const string NDCLCC = "NDCLCC";
    public const string LCCNDC = "LCCNDC";
    public const string GDSNDC = "GDSNDC";
    public const string NDCGDS = "NDCGDS";
}
