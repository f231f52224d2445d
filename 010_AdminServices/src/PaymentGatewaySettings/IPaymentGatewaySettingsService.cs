/*
 * Contract for payment gateway settings. It offers one call for all lookups, an API list per
 * transaction type, a search filtered by booking type, transaction type, gateway, agency and
 * branch, and get, save and delete by an int settings id.
 */
using Admin.DTO;

namespace Admin.Services.PaymentGatewaySettings;

public interface IPaymentGatewaySettingsService
{
    /// <summary>Lookup lists in one call.</summary>
    Task<PaymentGatewaySettingsLookupsDTO> GetBootstrapLookups();

    /// <summary>API list filtered by a single transaction type.</summary>
    Task<List<ApiOptionDTO>> ApisForTransactionType(int transactionTypeId);

    /// <summary>Search across payment gateway settings.</summary>
    Task<List<PaymentGatewaySettingDTO>> List(
        string bookingType,
        int transactionTypeId,
        int paymentGatewayId,
        int agencyId,
        int iataBranchId);

    /// <summary>
    /// The result is nullable, so callers must handle an id with no match.
    /// </summary>
    Task<PaymentGatewaySettingDTO?> GetById(int paymentGatewaySettingsId);

    Task<PaymentGatewaySettingSaveResult> Save(PaymentGatewaySettingDTO setting);

    /// <summary>
    /// Delete reports an int, while Save returns a result object.
    /// </summary>
    Task<int> Delete(int paymentGatewaySettingsId);
}
