/*
 * Lists transport companies, fetches one by long id, saves from the same DTO and deletes with an
 * onlyDisable switch.
 */
using Admin.DTO;

namespace Admin.Repository.TransportCompany;

public interface ITransportCompanyRepository
{
    Task<List<TransportCompanyDTO>> GetList(bool onlyActive);
    Task<TransportCompanyDTO> GetById(long id);
    Task<long> Save(TransportCompanyDTO dto);
    Task<int> Delete(long id, bool onlyDisable);
}
