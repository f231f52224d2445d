/*
 * Contract for insurance plan configuration; GetById returns a list rather than one item, and save
 * and delete take the current user id and name.
 */
using Admin.DTO;

namespace Admin.Services.InsurancePlanConfig;

public interface IInsurancePlanConfigService
{
    Task<List<InsurancePlanConfigItemDTO>> List();
    Task<List<InsurancePlanConfigItemDTO>> GetById(long id);
    Task<bool> Save(InsurancePlanConfigSaveRequest req, long currentUserId, string userName);
    Task<bool> Delete(long id, long currentUserId, string userName);
}
