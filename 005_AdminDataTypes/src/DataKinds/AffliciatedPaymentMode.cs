/*
 * Payment modes with explicit, non-contiguous values; 4 and 6 to 8 are unused.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum AffliciatedPaymentMode
    {
        Cash = 1,
        Cheque = 2,
        CreditCard = 3,
        NetBanking = 5,
        Debit = 9
    }
}
