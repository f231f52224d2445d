/*
 * Declares transport-company list, read, save, toggle and delete; no call takes a user id.
 */
using Admin.DTO;

namespace Admin.Services.TransportCompany;

public interface ITransportCompanyService
{
    Task<List<TransportCompanyDTO>>    GetList(bool onlyActive);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TransportCompanyDTO?>         GetById(long id);
    Task<TransportCompanySaveResult>   Save(SaveTransportCompanyRequest req);
    Task<bool>                         Toggle(long id);
    Task<bool>                         Delete(long id);
}
