/*
 * Enquiry payment states numbered 1 to 4; read the Description attribute for spaced labels, since
 * ToString returns the joined member name.
 */
using System.ComponentModel;

namespace Admin.DataTypes.DataKinds
{
    public enum EnqueryPaymentStatus
    {
        [Description("Part Payment Received")]
        PartPaymentReceived = 1,
        [Description("Full Payment Received")]
        FullPaymentReceived = 2,
        [Description("Payment Due")]
        PaymentDue = 3,
        [Description("Payment Not Needed")]
        PaymentNotNeeded = 4
    }
}
