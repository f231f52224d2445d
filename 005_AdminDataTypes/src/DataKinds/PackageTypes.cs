/*
 * Package build kind, static at 1 or dynamic at 2.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum PackageTypes
    {
        Static = 1,
        Dynamic = 2
    }
}
