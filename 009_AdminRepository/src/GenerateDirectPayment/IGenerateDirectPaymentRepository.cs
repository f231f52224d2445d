/*
 * Direct payment contract: insert with employee name, conversion rate, amount and currency, set a
 * payment URL by payment id, delete, and list.
 */
using Admin.DTO;

namespace Admin.Repository.GenerateDirectPayment;

public interface IGenerateDirectPaymentRepository
{
    Task<int> Insert(GenerateDirectPaymentRequest req, string employeeName, double convertionRate, double amount, string currency);
    Task<int> UpdatePaymentUrl(int paymentId, string paymentUrl);
    Task<int> Delete(int paymentId);
    Task<List<DirectPaymentListItem>> List();
}
