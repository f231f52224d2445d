/*
 * Enquiry origin, offline at 1 or online at 2.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum EnquerySources
    {
        Offline = 1,
        Online = 2
    }
}
