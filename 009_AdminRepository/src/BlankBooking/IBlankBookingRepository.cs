/*
 * Creates blank bookings for a chosen property type and lists the properties that can be chosen.
 */
using Admin.DTO;

namespace Admin.Repository.BlankBooking;

public interface IBlankBookingRepository
{
    /// <summary>
    /// Generate a new booking ref (LEGACY PATTERN: GetMaxBookingID → +1 → UPDATE Setting_General).
    /// Returns the new numeric TransactionId or -1 on duplicate-prevention failure.
    /// Also fires Proc_InsertBlankBookingDates.
    /// </summary>
    Task<long> Create(int propertyType);

    /// <summary>
    /// Provides the options that supply the propertyType passed to Create.
    /// </summary>
    Task<List<BlankBookingPropertyOption>> GetProperties();
}
