/*
 * Lists transport management records through a filter object, fetches, saves and deletes them, and
 * supplies transport company options for selection.
 */
using Admin.DTO;

namespace Admin.Repository.TransportManagement;

public interface ITransportManagementRepository
{
    Task<List<TransportManagementDTO>> GetList(TransportManagementFilter filter);
    Task<TransportManagementDTO> GetById(long id);
    Task<long> Save(TransportManagementDTO dto);
    Task<int> Delete(long id, bool onlyDisable);
    /// <summary>
    /// Returns option items rather than full company DTOs.
    /// </summary>
    Task<List<TransportCompanyOption>> GetTransportCompanies();
}
