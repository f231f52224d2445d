/*
 * Lists transit visa configuration settings by id with an active filter, fetches one, saves with
 * the acting user name, and deletes with a disable switch, reporting a bool.
 */
using Admin.DTO;

namespace Admin.Repository.TransitVisaConfig;

public interface ITransitVisaConfigRepository
{
    Task<List<TransitVisaConfigSettingsDTO>> List(long id, bool onlyActive);
    Task<TransitVisaConfigSettingsDTO> GetById(long id);
    Task<long> Save(TransitVisaConfigSaveRequest req, string userName);
    Task<bool> Delete(long id, bool onlyDisable);
}
