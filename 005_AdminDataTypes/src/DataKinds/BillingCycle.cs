/*
 * Billing periods from no cycle through yearly, numbered 1 to 7 in increasing length.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum BillingCycle
    {
        NoCycle = 1,
        Daily = 2,
        Weekly = 3,
        Monthly = 4,
        Quaterly = 5,
        HalfYearly = 6,
        Yearly = 7,
    }
}
