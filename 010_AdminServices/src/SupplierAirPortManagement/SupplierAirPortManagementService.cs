/*
 * Validates supplier airport requests and forwards list, lookup, save and delete calls to the
 * repository; non-positive ids return null or false without a repository call.
 */
using Admin.DTO;
using Admin.Repository.SupplierAirPortManagement;

namespace Admin.Services.SupplierAirPortManagement;

/// <summary>
/// Business-logic layer over <see cref="ISupplierAirPortManagementRepository"/>.
/// Enforces that exactly one of the supplier airport list or supplier routes
/// is filled.
/// </summary>
public class SupplierAirPortManagementService : ISupplierAirPortManagementService
{
    private ISupplierAirPortManagementRepository _repository;

    public SupplierAirPortManagementService(ISupplierAirPortManagementRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<SupplierAirPortItemDTO>> List()
        => await _repository.List();

    public async Task<SupplierAirPortItemDTO?> GetById(long id)
        => id > 0 ? await _repository.GetById(id) : null;

    public async Task<bool> Save(SupplierAirPortSaveRequest req, long currentUserId)
    {
        if (req == null) return false;
        if (req.ApiId <= 0) return false;

        // Whitespace-only text counts as empty. A filled list with a blank route passes, while
        // both filled or both blank returns false.
        bool hasList = !string.IsNullOrWhiteSpace(req.SupplierAirportsList);
        bool hasRoute = !string.IsNullOrWhiteSpace(req.SupplierAirportsRoute);

        // Mutual exclusion: list and route may not both be set, nor both be empty
        if (hasList && hasRoute) return false;
        if (!hasList && !hasRoute) return false;

        // Any non-negative repository status, including zero, counts as success.
        return await _repository.Save(req) >= 0;
    }

    public async Task<bool> Delete(long id, long currentUserId)
        => id > 0 && await _repository.Delete(id);
}
