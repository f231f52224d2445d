/*
 * Travel document kinds with explicit values 2 and 5; other numbers are undefined.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum DocType
    {
        Passport = 2,
        NationalID = 5,
    }
}
