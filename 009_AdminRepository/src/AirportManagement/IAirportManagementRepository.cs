/*
 * Pages through airports by code prefix and reads, saves or deletes one by a long id.
 */
using Admin.DTO;

namespace Admin.Repository.AirportManagement;

public interface IAirportManagementRepository
{
    Task<(List<AirportItemDTO> Items, int Total)> ListPaged(string codePrefix, int page, int pageSize);
    Task<AirportItemDTO?> GetById(long id);
    /// <summary>
    /// Also takes the updating user's name.
    /// </summary>
    Task<int> Save(AirportSaveRequest req, string updatedBy);
    Task<int> Delete(long id);
}
