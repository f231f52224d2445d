/*
 * Inventory service kinds, private at 1 and shared at 2.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum InventoryServiceTypes
    {
        Private = 1,
        Shared = 2
    }
}
