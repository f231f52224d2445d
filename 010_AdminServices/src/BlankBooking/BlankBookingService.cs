/*
 * Creates an empty transaction for a chosen property type and lists the property types to choose
 * from, leaving all storage to the repository.
 */
using Admin.DTO;
using Admin.Repository.BlankBooking;

namespace Admin.Services.BlankBooking;

public class BlankBookingService : IBlankBookingService
{
    private readonly IBlankBookingRepository _repository;

    public BlankBookingService(IBlankBookingRepository repository)
    {
        _repository = repository;
    }

    public async Task<BlankBookingCreateResult> Create(BlankBookingCreateRequest req)
    {
        // A null request, or a PropertyType of 0 or below, fails before any write.
        if (req == null || req.PropertyType <= 0)
        {
            return new BlankBookingCreateResult { Success = false, Message = "Property is required." };
        }

        long id = await _repository.Create(req.PropertyType);
        // A non-positive id from the repository is treated as a failed save; id 42 yields the
        // message "Created transaction #42."
        if (id <= 0)
        {
            return new BlankBookingCreateResult { Success = false, Message = "Save failed." };
        }

        return new BlankBookingCreateResult 
        { 
            Success = true, 
            TransactionId = id, 
            Message = $"Created transaction #{id}." 
        };
    }

    public async Task<List<BlankBookingPropertyOption>> GetProperties()
    {
        return await _repository.GetProperties();
    }
}
