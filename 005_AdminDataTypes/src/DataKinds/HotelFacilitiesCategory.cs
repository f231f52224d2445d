/*
 * Hotel feature category; Facilities is 0 and so the default.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum HotelFacilitiesCategory
    {
        Facilities = 0,
        Amenity = 1
    }
}
