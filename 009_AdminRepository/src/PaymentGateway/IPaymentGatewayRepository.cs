/*
 * Contract for payment gateways: list the active ones, fetch one by id, and update two flags.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.PaymentGateway;

public interface IPaymentGatewayRepository
{
    Task<List<PaymentGatewayListItemDTO>> ListActive();
    Task<PaymentGatewayListItemDTO?> GetById(int paymentGatewayId);
    /// <summary>
    /// Both flags are required, so a caller that changes one must also pass the current value of
    /// the other.
    /// </summary>
    Task<int> UpdateFlags(int paymentGatewayId, bool isActiveForAgencyTopUp, bool isActiveForDirectPayment);
}
