/*
 * Upper-case codes that tell a hotel from an apartment as the accommodation kind.
 */
namespace Admin.DataTypes.Constants;

public struct AccomodationTypes
{
    public const string Hotel = "HOTEL";
    public const string Apartment = "APARTMENT";
}
