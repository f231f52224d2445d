/*
 * Wallet payment states numbered 1 to 4; an unset field reads as 0.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum CorporateWalletStatus
    {
        Paid = 1,
        Unpaid = 2,
        Refund = 3,
        InvoicePaid = 4
    }
}
