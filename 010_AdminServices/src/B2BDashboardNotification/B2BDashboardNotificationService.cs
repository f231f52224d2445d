/*
 * Validates dashboard notification requests and forwards them to the injected repository, then
 * turns the repository's boolean or row-count answers into a result holding Success, a message
 * and, on success, an id. Reads pass straight through. Each write checks its input first and
 * returns on the first failure without touching the repository. Repository exceptions are not
 * caught here and reach the caller.
 */
using Admin.DTO;
using Admin.Repository.B2BDashboardNotification;

namespace Admin.Services.B2BDashboardNotification;

public class B2BDashboardNotificationService : IB2BDashboardNotificationService
{
    /// <summary>
    /// The only dependency, set once by the constructor and shared by every method.
    /// </summary>
    private readonly IB2BDashboardNotificationRepository _repository;

    public B2BDashboardNotificationService(IB2BDashboardNotificationRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<B2BDashboardNotificationDTO>> GetAll(bool onlyActive)
    {
        return await _repository.GetAll(onlyActive);
    }

    public async Task<B2BDashboardNotificationDTO?> GetById(long id)
    {
        return await _repository.GetById(id);
    }

    /// <summary>
    /// Checks run in order and the first failure wins, so a null request is rejected before any of
    /// its fields are read.
    /// </summary>
    public async Task<B2BDashboardNotificationSaveResult> Save(B2BDashboardNotificationSaveRequest? req)
    {
        if (req == null)
            return new B2BDashboardNotificationSaveResult { Success = false, Message = "Request is required." };
        if (string.IsNullOrWhiteSpace(req.Name))
            return new B2BDashboardNotificationSaveResult { Success = false, Message = "Title is required." };
        if (string.IsNullOrWhiteSpace(req.Description))
            return new B2BDashboardNotificationSaveResult { Success = false, Message = "Description is required." };

        bool ok = await _repository.Save(req);
        if (!ok)
            return new B2BDashboardNotificationSaveResult { Success = false, Message = "Save failed." };
        // The id is copied from the request because the repository only answers true or false. A
        // request with id 7 reports "Notification updated.", while one with 0 reports
        // "Notification created." and carries 0.
        return new B2BDashboardNotificationSaveResult
        {
            Success = true,
            DashBoardNotificationId = req.DashBoardNotificationId,
            Message = req.DashBoardNotificationId > 0 ? "Notification updated." : "Notification created."
        };
    }

    public async Task<B2BDashboardNotificationSaveResult> Delete(long id)
    {
        // Zero and negative ids are refused before any repository call.
        if (id <= 0)
            return new B2BDashboardNotificationSaveResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.Delete(id);
        // Any positive row count means success. A count of 0 gives a failure with no id.
        return rows > 0
            ? new B2BDashboardNotificationSaveResult { Success = true, DashBoardNotificationId = id, Message = "Deleted." }
            : new B2BDashboardNotificationSaveResult { Success = false, Message = "Nothing deleted." };
    }

    public async Task<B2BDashboardNotificationSaveResult> Toggle(long id)
    {
        if (id <= 0)
            return new B2BDashboardNotificationSaveResult { Success = false, Message = "Invalid id." };

        int rows = await _repository.Toggle(id);
        return rows > 0
            ? new B2BDashboardNotificationSaveResult { Success = true, DashBoardNotificationId = id, Message = "Status updated." }
            : new B2BDashboardNotificationSaveResult { Success = false, Message = "Nothing toggled." };
    }
}
