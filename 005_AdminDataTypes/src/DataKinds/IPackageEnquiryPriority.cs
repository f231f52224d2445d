/*
 * Enquiry priority rising from Low at 1 to Urgent at 5.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum IPackageEnquiryPriority
    {
        Low = 1,
        Normal = 2,
        Medium = 3,
        High = 4,
        Urgent = 5,
    }
}
