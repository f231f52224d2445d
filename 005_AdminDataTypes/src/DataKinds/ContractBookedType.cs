/*
 * Three implicit values from 0; Included is the default, and reordering renumbers the rest.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum ContractBookedType
    {
        Included,
        Excluded,
        Requested
    }
}
