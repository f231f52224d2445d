/*
 * Lists after-sales payment settings filtered by API and agency, and fetches, saves or deletes one
 * by id.
 */
using Admin.DTO;

namespace Admin.Repository.AfterSalesPaymentSettings;

public interface IAfterSalesPaymentSettingsRepository
{
    Task<List<AfterSalesPaymentSettingsDTO>> List(int apiId, int agencyId);
    Task<AfterSalesPaymentSettingsDTO?> GetById(long id);
    Task<int> Save(AfterSalesPaymentSettingsSaveRequest req);
    Task<int> Delete(long id);
}
