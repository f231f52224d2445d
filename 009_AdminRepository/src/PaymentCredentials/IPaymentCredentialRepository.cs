/*
 * Contract for payment-gateway credentials keyed by an int: list all, fetch one, save the whole
 * credential DTO, and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PaymentCredentials;

public interface IPaymentCredentialRepository
{
    Task<List<PaymentCredentialDTO>> ListAll();
    Task<PaymentCredentialDTO?> GetById(int idpgCred);
    Task<int> Save(PaymentCredentialDTO credential);
    Task<int> Delete(int idpgCred);
}
