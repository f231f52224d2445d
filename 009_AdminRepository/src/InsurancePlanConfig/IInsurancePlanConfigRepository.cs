/*
 * Insurance plan config contract: GetById returns a list, and both save and delete take a
 * createdBy name.
 */
using Admin.DTO;
namespace Admin.Repository.InsurancePlanConfig;
public interface IInsurancePlanConfigRepository
{
    Task<List<InsurancePlanConfigItemDTO>> List();
    Task<List<InsurancePlanConfigItemDTO>> GetById(long id);
    Task<int> Save(InsurancePlanConfigSaveRequest req, string createdBy);
    Task<int> Delete(long id, string createdBy);
}
