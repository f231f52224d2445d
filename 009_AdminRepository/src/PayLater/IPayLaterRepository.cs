/*
 * Contract for pay-later configuration in three groups: settings and credential rows that share
 * one item type, a single additional-settings record, and an auto-ticket day count. Settings and
 * credentials each have their own toggle, but they share GetById and Delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PayLater;

public interface IPayLaterRepository
{
    // Settings tab
    Task<List<PayLaterItemDTO>> ListSettings();
    Task<List<PayLaterItemDTO>> ListCredentials();
    Task<PayLaterItemDTO?> GetById(int id);
    Task<int> SaveSettings(PayLaterSettingsSaveRequest req, string createdBy);
    Task<int> ToggleSettings(int id);
    Task<int> ToggleCredential(int id);
    Task<int> Delete(int id);

    // Additional settings
    Task<PayLaterAdditionalSettingsDTO?> GetAdditional();
    /// <summary>
    /// Here the creating user is a long, while SaveSettings takes the user as a string.
    /// </summary>
    Task<int> SaveAdditional(PayLaterAdditionalSettingsDTO dto, long createdBy);

    // Auto-ticket days
    Task<int> GetAutoTicketDays();
    Task<int> SaveAutoTicketDays(int days);
}
