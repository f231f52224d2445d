/*
 * Lists visa management records, optionally only active ones, fetches one, saves from a request
 * returning a long, and deletes with a disable switch.
 */
using Admin.DTO;

namespace Admin.Repository.VisaManagement;

public interface IVisaManagementRepository
{
    Task<List<VisaManagementDTO>> GetList(bool onlyActive);
    Task<VisaManagementDTO> GetById(long id);
    Task<long> Save(SaveVisaManagementRequest req);
    Task<int> Delete(long id, bool isActivateOnly);
}
