/*
 * The two customer types the pricing screens test the current user's CustomerType list for: B2B,
 * the travel agent, whose lists are pinned to the own branch, and B2C, the unrestricted super
 * admin (type 0), who may pick any branch. Values are those of the CustomerType enum.
 */
using Admin.DataTypes.DataKinds;

namespace Admin.DTO
{
    public static class CustomerTypes
    {
        public const int B2B = (int)CustomerType.TravelAgent;
        public const int B2C = (int)CustomerType.SuperAdmin;
    }
}
