/*
 * Lists, fetches, saves, deletes or disables convenience fee settings; a list filter of -1 means
 * any value.
 */
using Admin.DTO;

namespace Admin.Repository.ConvenienceFeeSettings;

public interface IConvenienceFeeSettingsRepository
{
    /// <summary>Filters: bookingType (optional "IBE"/"BT"), transactionTypeId (-1 = all), paymentGatewayId (-1 = all).</summary>
    Task<List<ConvenienceFeeSettingsItemDTO>> List(string bookingType, int transactionTypeId, int paymentGatewayId);
    Task<ConvenienceFeeSettingsItemDTO?> GetById(int id);

    /// <summary>Insert (flag=0) or Update (flag=1). Returns 1/0.</summary>
    Task<int> Save(ConvenienceFeeSettingsSaveRequest req, string userName, int flag);

    /// <summary>
    /// Delete and Disable are separate operations on the same int id.
    /// </summary>
    Task<int> Delete(int id);
    Task<int> Disable(int id);
}
