/*
 * Two availability request kinds; only 1 and 2 are defined.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum AirAvailTypes
    {
        GeneralAvailability = 1,
        VenderSpecific = 2
    }
}
