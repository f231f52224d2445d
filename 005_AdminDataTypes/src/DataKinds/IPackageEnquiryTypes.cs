/*
 * Who raised an enquiry: agent, customer or direct, numbered 1 to 3.
 */
namespace Admin.DataTypes.DataKinds
{
    public enum IPackageEnquiryTypes
    {
        Agent = 1,
        Customer = 2,
        Direct = 3,
    }
}
