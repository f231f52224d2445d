/*
 * Agency channels with spaced codes 51, 61, 62, 80 and 90.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum AgencyType
    {
        DirectWebsite = 51,
        Wego = 61,
        Skyscanner = 62,
        Inhouse = 80,
        B2B = 90
    }
}
