/*
 * Whether a corporate user books for the company or personally: 1 or 2.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum CorporateBookingTypes
    {
        CorporateBooking = 1,
        PersonalBooking = 2
    }
}
