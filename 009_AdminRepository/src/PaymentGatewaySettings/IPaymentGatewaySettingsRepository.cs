/*
 * Contract for payment-gateway settings: a list filtered by booking type, transaction type,
 * gateway, agency and IATA branch, plus fetch by id, save and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PaymentGatewaySettings;

public interface IPaymentGatewaySettingsRepository
{
    Task<List<PaymentGatewaySettingDTO>> List(string bookingType, int transactionTypeId, int paymentGatewayId, int agencyId, int iataBranchId);
    Task<PaymentGatewaySettingDTO?> GetById(int paymentGatewaySettingsId);
    /// <summary>
    /// Save takes an extra int flag next to the setting itself.
    /// </summary>
    Task<int> Save(PaymentGatewaySettingDTO setting, int flag);
    Task<int> Delete(int paymentGatewaySettingsId);
}
