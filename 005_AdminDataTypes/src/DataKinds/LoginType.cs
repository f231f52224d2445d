/*
 * Login methods numbered 0 to 6; Normal at 0 is the default value.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum LoginType
    {
        Normal = 0,
        Facebook = 1,
        GooglePlus = 2,
        Apple = 3,
        PassWordCheck = 4,
        NBKMiles = 5,
        XMLOut = 6
    }
}
