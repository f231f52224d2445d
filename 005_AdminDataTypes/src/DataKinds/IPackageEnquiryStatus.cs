/*
 * Enquiry states numbered 1 to 6, each with a Description; only NewEnquiry and InProgress gain a
 * space in their labels.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum IPackageEnquiryStatus
    {
        [Description("New Enquiry")]
        NewEnquiry = 1,
        [Description("In Progress")]
        InProgress = 2,
        [Description("Confirmed")]
        Confirmed = 3,
        [Description("Cancelled")]
        Cancelled = 4,
        [Description("Approved")]
        Approved = 5,
        [Description("Declined")]
        Declined = 6
    }
}
