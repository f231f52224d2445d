/*
 * Lists tour guides, optionally only active ones, fetches one by long id, saves from a request
 * returning a long, and deletes with a disableOnly switch.
 */
using Admin.DTO;

namespace Admin.Repository.TourGuideManagement;

public interface ITourGuideManagementRepository
{
    Task<List<TourGuideManagementDTO>> GetList(bool onlyActive);
    Task<TourGuideManagementDTO> GetById(long id);
    Task<long> Save(SaveTourGuideManagementRequest req);
    Task<int> Delete(long id, bool disableOnly);
}
