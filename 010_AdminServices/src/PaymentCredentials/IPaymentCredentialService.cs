/*
 * Contract for payment gateway credentials keyed by an int id.
 */
using Admin.DTO;

namespace Admin.Services.PaymentCredentials;

public interface IPaymentCredentialService
{
    Task<List<PaymentCredentialDTO>> List();
    Task<PaymentCredentialDTO?> GetById(int idpgCred);
    /// <summary>
    /// This is the only synchronous member; every other call here is awaited.
    /// </summary>
    List<PaymentGatewayTypeOption> GetGatewayTypes();
    Task<PaymentCredentialSaveResult> Save(PaymentCredentialDTO credential, long currentUserId);
    Task<int> Delete(int idpgCred);
}
