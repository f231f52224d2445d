/*
 * Creates customer payment links. It validates the request, records a direct payment with its
 * currency and a fixed conversion rate, then builds a link from the returned payment id and stores
 * that link on the same record. It also lists and deletes recorded payments.
 */
using Admin.DTO;
using Admin.Repository.GenerateDirectPayment;
using Microsoft.Extensions.Logging;

namespace Admin.Services.GenerateDirectPayment;

public class GenerateDirectPaymentService : IGenerateDirectPaymentService
{
    private readonly IGenerateDirectPaymentRepository _repository;
    private readonly ILogger<GenerateDirectPaymentService> _logger;

    public GenerateDirectPaymentService(
        IGenerateDirectPaymentRepository repository,
        ILogger<GenerateDirectPaymentService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<GenerateDirectPaymentResult> Generate(
        GenerateDirectPaymentRequest req,
        long currentUserId,
        string employeeName,
        string baseCurrency,
        string b2cSiteUrl)
    {
        // Checks run in order and the first failure is returned, so a request missing both email
        // and phone reports only Email is required.
        if (req is null) return Fail("Request is required.");
        if (string.IsNullOrWhiteSpace(req.CustomerName)) return Fail("Customer name is required.");
        if (string.IsNullOrWhiteSpace(req.Email)) return Fail("Email is required.");
        if (string.IsNullOrWhiteSpace(req.Phone)) return Fail("Phone is required.");
        if (string.IsNullOrWhiteSpace(req.ServiceType)) return Fail("Service type is required.");
        if (req.Amount <= 0) return Fail("Amount must be greater than zero.");

        // No conversion: the rate is fixed at 1. The client may send an explicit Currency
        // override, else the configured base currency is used.
        const double conversionRate = 1d;
        var convertedAmount = req.Amount;
        // A whitespace-only Currency counts as absent, and a null baseCurrency becomes an empty
        // string.
        var currency = !string.IsNullOrWhiteSpace(req.Currency) ? req.Currency : (baseCurrency ?? string.Empty);

        try
        {
            var paymentId = await _repository.Insert(
                req,
                employeeName,
                conversionRate,
                convertedAmount,
                currency);

            // The link can only be built after Insert, because it embeds the generated payment id.
            if (paymentId <= 0) return Fail("Failed to record direct payment.");

            // Plain "paymentid" query string; host-relative when no site URL is configured.
            var encodedId = Uri.EscapeDataString(paymentId.ToString());
            var lang = req.IsArabic ? "ar" : "en";
            // Trailing slashes are trimmed so the path joins with a single slash. With no site
            // URL, id 42 and IsArabic set, the link is /ar/Shared/DirectPayment?paymentid=42.
            var baseUrl = (b2cSiteUrl ?? string.Empty).TrimEnd('/');
            var paymentUrl = string.IsNullOrEmpty(baseUrl)
                ? $"/{lang}/Shared/DirectPayment?paymentid={encodedId}"
                : $"{baseUrl}/{lang}/Shared/DirectPayment?paymentid={encodedId}";

            // The update's return value is not checked. An exception here or from Insert is logged
            // and returns Generate failed.
            await _repository.UpdatePaymentUrl(paymentId, paymentUrl);

            return new GenerateDirectPaymentResult
            {
                Success = true,
                Message = "Payment link generated successfully.",
                PaymentId = paymentId,
                PaymentUrl = paymentUrl
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Generate direct payment failed");
            return Fail("Generate failed.");
        }
    }

    public async Task<bool> Delete(int paymentId, long currentUserId)
    {
        // An id of 0 or below returns false without calling the repository.
        var ok = paymentId > 0;
        if (ok) ok = await _repository.Delete(paymentId) > 0;
        return ok;
    }

    public async Task<List<DirectPaymentListItem>> List() => await _repository.List();

    private static GenerateDirectPaymentResult Fail(string msg)
        => new() { Success = false, Message = msg };
}
