using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.InsuranceBooking;

/// <summary>
/// Data access for Booking Management DETAILS INSURANCE panel.
/// </summary>
public interface IInsuranceBookingRepository
{
    /// <summary>
    /// Looks up by (TransactionId, TransactionTypeDetailId, CustomerType).
    /// Default CustomerType=1.
    /// </summary>
    Task<InsuranceBookingDetailDTO?> GetDetail(long transactionId, long transactionTypeDetailId, int customerType = 1);
}
