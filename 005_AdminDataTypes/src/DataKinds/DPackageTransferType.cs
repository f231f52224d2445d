/*
 * Package transfer direction, with None at 4 rather than 0.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum DPackageTransferType
    {
        Onward = 1,
        Return = 2,
        RoundTrip = 3,
        None = 4
    }
}
