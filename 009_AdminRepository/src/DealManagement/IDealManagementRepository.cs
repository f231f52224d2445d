/*
 * Lists, fetches, saves, toggles and deletes deals; Save takes the acting user's name and returns
 * a long.
 */
using Admin.DTO;

namespace Admin.Repository.DealManagement;

public interface IDealManagementRepository
{
    Task<List<DealManagementRow>> GetAll();
    Task<DealManagementRow?> GetById(long dealId);
    Task<long> Save(SaveDealManagementRequest req, string userName);
    Task<int> ToggleActive(long dealId);
    Task<int> Delete(long dealId);
}
