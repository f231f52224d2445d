/*
 * In-policy or out-of-policy marker, 1 and 2; zero matches neither.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum CorporatePolicyTypes
    {
        InPolicy = 1,
        OutPolicy = 2
    }
}
