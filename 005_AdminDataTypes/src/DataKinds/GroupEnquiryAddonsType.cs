/*
 * Add-on services for a group enquiry, numbered 1 to 7 without gaps; only RentACar's description
 * differs from its member name.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum GroupEnquiryAddonsType
    {
        [Description("Visa")]
        Visa = 1,
        [Description("Transfer")]
        Transfer = 2,
        [Description("Rent a Car")]
        RentACar = 3,
        [Description("Tour Package")]
        TourPackage = 4,
        [Description("Guide")]
        Guide = 5,
        [Description("Insurance")]
        Insurance = 6,
        [Description("Sports")]
        Sports = 7
    }
}
