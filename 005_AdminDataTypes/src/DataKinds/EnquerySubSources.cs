/*
 * Enquiry channels numbered 1 to 6; zero is not a defined channel.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum EnquerySubSources
    {
        Meta = 1,
        Google = 2,
        Whatsapp = 3,
        Phone = 4,
        Email = 5,
        Referral = 6
    }
}
