/*
 * Lists after-sales payment settings by API and agency id. Saves and deletes take the acting
 * user's id and report only success as a bool.
 */
using Admin.DTO;

namespace Admin.Services.AfterSalesPaymentSettings;

public interface IAfterSalesPaymentSettingsService
{
    Task<List<AfterSalesPaymentSettingsDTO>> List(int apiId, int agencyId);
    Task<AfterSalesPaymentSettingsDTO?> GetById(long id);
    Task<bool> Save(AfterSalesPaymentSettingsSaveRequest req, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
}
