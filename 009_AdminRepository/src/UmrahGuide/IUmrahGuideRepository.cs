/*
 * Lists Umrah guides for a location string, fetches one by id, saves from a request reporting a
 * bool, and deletes by id with an int result.
 */
using Admin.DTO;

namespace Admin.Repository.UmrahGuide;

public interface IUmrahGuideRepository
{
    // ---- List ----
    Task<List<UmrahGuideDTO>> GetAll(string location);

    // ---- Single ----
    Task<UmrahGuideDTO> GetById(long id);

    // ---- Save ----
    Task<bool> Save(UmrahGuideSaveRequest req);

    // ---- Delete ----
    Task<int> Delete(long id);
}
