/*
 * Invoice notification frequency: weekly 1, daily 2, individual 3.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum InvoiceReportNotificationType
    {
        Weekly = 1,
        Daily = 2,
        Individual = 3
    }
}
