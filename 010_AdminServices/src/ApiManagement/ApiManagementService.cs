/*
 * Lists, fetches, saves and toggles supplier API records by HapId, checking ids before calling the
 * repository.
 */
using Admin.DTO;
using Admin.Repository.ApiManagement;

namespace Admin.Services.ApiManagement;

public class ApiManagementService : IApiManagementService
{
    private readonly IApiManagementRepository _repository;

    public ApiManagementService(IApiManagementRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<ApiManagementListItemDTO>> List(int apiTypeId, int propertyId, int hapId)
        => await _repository.List(apiTypeId, propertyId, hapId);

    /// <summary>
    /// A non-positive HapId returns null without querying.
    /// </summary>
    public async Task<ApiManagementEditDTO?> GetByHapId(int hapId)
        => hapId > 0 ? await _repository.GetByHapId(hapId) : null;

    public async Task<int> Save(ApiManagementSaveRequest req, long currentUserId)
    {
        if (req is null) return 0;
        // Both APIId and CompanyId must be positive; otherwise 0 is returned and nothing is saved.
        if (req.APIId <= 0) return 0;
        if (req.CompanyId <= 0) return 0;
        return await _repository.Save(req);
    }

    public async Task<bool> ToggleStatus(int hapId, long currentUserId)
    {
        if (hapId <= 0) return false;
        return await _repository.ToggleStatus(hapId);
    }
}
