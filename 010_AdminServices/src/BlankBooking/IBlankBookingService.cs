using Admin.DTO;

namespace Admin.Services.BlankBooking;

/// <summary>
/// Blank Booking — admin flow that creates a B2B / API booking shell.
/// </summary>
public interface IBlankBookingService
{
    /// <summary>Create Blank Booking. Server resolves user/branch context from JWT claims.</summary>
    Task<BlankBookingCreateResult> Create(BlankBookingCreateRequest req);

    /// <summary>Return available properties (suppliers / booking types) for Property dropdown.</summary>
    Task<List<BlankBookingPropertyOption>> GetProperties();
}
