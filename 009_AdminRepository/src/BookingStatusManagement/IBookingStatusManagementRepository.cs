/*
 * Reads booking status names per property and renames a transaction status for a property.
 */
using Admin.DTO;

namespace Admin.Repository.BookingStatusManagement;

public interface IBookingStatusManagementRepository
{
    Task<List<BookingStatusItemDTO>> GetByProperty(int propertyId);
    /// <summary>
    /// Here propertyId is nullable, unlike in the other methods.
    /// </summary>
    Task<BookingStatusItemDTO?> GetByTransactionStatus(int transactionStatus, int? propertyId);
    Task<int> Save(int propertyId, int transactionStatus, string newName);
}
