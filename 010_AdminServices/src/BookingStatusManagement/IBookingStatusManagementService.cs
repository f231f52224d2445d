/*
 * Manages per-property display names for booking status codes. It lists the names for a property,
 * fetches one row for editing, and saves a new name for a property and status pair.
 */
using Admin.DTO;

namespace Admin.Services.BookingStatusManagement;

/// <summary>
/// Manages the display names shown in portals (agent, admin) for each booking
/// status code returned by every supplier API. sspGetBookingStatusNew resolves
/// names customised per tenant first and falls back to the shared default.
/// </summary>
public interface IBookingStatusManagementService
{
    /// <summary>
    /// Takes a non-nullable property id, unlike GetByStatus, whose property id may be null.
    /// </summary>
    Task<List<BookingStatusItemDTO>> List(int propertyId);
    /// <summary>Returns a single status row for Edit modal (Status + PropertyId combination).</summary>
    Task<BookingStatusItemDTO?> GetByStatus(int transactionStatus, int? propertyId);
    /// <summary>Inserts / updates the display name for the given (TransactionStatus, PropertyId) pair.</summary>
    Task<bool> Save(int propertyId, int transactionStatus, string newName, long currentUserId);
}
