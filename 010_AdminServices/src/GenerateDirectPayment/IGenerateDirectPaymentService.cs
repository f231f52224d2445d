/*
 * Contract for direct payments: Generate takes the request plus current user id, employee name,
 * base currency and B2C site URL; payments can also be deleted by id and listed.
 */
using Admin.DTO;

namespace Admin.Services.GenerateDirectPayment;

public interface IGenerateDirectPaymentService
{
    Task<GenerateDirectPaymentResult> Generate(
        GenerateDirectPaymentRequest req,
        long currentUserId,
        string employeeName,
        string baseCurrency,
        string b2cSiteUrl);

    Task<bool> Delete(int paymentId, long currentUserId);
    Task<List<DirectPaymentListItem>> List();
}
