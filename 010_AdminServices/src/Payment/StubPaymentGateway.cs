/*
 * Defines the request and result shapes for gateway refunds and voids, the adapter interface that
 * takes them, and an implementation that only logs each request and answers success with a
 * generated reference. Refund requests carry an amount and currency, while voids cancel a whole
 * authorization. Both result types share one Success, ReferenceId and Message shape, built through
 * static factories.
 */
using Microsoft.Extensions.Logging;

namespace Admin.Services.Payment;

// ────────────────────────────────────────────────────────────────────────────
//  Stub payment gateway. NO real payment-gateway call is made: money never
//  actually moves. The request is logged and a generated reference returned.
// ────────────────────────────────────────────────────────────────────────────

/// <summary>Request for the (stubbed) payment-gateway refund. OriginalPaymentReference is the
/// processor reference of the original payment, not the TransactionId.</summary>
public sealed class PaymentRefundRequest
{
    public int PaymentGatewayId { get; init; }
    public string OriginalPaymentReference { get; init; } = "";
    public decimal Amount { get; init; }
    public string Currency { get; init; } = "";
    /// <summary>
    /// These two ids are written to the log entry next to the gateway reference, so a logged refund
    /// can be matched to its transaction records.
    /// </summary>
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public string? Reason { get; init; }
}

/// <summary>Result of the (stubbed) payment-gateway refund. Failure simply yields Success = false.</summary>
public sealed class PaymentRefundResult
{
    public bool Success { get; init; }
    public string? ReferenceId { get; init; }             // stub: generated STUB- id
    public string? Message { get; init; }

    /// <summary>
    /// Builds a successful result. StubPaymentGateway calls this for every request, so its results
    /// always have Success set to true.
    /// </summary>
    public static PaymentRefundResult Stubbed(string referenceId, string message)
        => new() { Success = true, ReferenceId = referenceId, Message = message };

    /// <summary>
    /// Builds a failure result that has no ReferenceId.
    /// </summary>
    public static PaymentRefundResult Failed(string message)
        => new() { Success = false, Message = message };
}

/// <summary>Request for the (stubbed) payment-gateway void of an authorization-holding payment.
/// Carries no amount: the whole pending authorization is cancelled.</summary>
public sealed class PaymentVoidRequest
{
    public int PaymentGatewayId { get; init; }
    public string OriginalPaymentReference { get; init; } = "";
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public string? Reason { get; init; }
}

/// <summary>Result of the (stubbed) payment-gateway void — same shape as PaymentRefundResult.</summary>
public sealed class PaymentVoidResult
{
    public bool Success { get; init; }
    public string? ReferenceId { get; init; }
    public string? Message { get; init; }

    public static PaymentVoidResult Stubbed(string referenceId, string message)
        => new() { Success = true, ReferenceId = referenceId, Message = message };

    public static PaymentVoidResult Failed(string message)
        => new() { Success = false, Message = message };
}

/// <summary>Payment-gateway adapter interface for refunds and voids of authorization-holding
/// payments.</summary>
public interface IPaymentGateway
{
    Task<PaymentRefundResult> RefundAsync(PaymentRefundRequest request, CancellationToken ct);
    Task<PaymentVoidResult> VoidAuthorizationAsync(PaymentVoidRequest request, CancellationToken ct);
}

/// <summary>Stub gateway — logs the request and returns a generated id.</summary>
public sealed class StubPaymentGateway : IPaymentGateway
{
    /// <summary>
    /// The logger is the only field, so a single instance keeps no per-call state between requests.
    /// </summary>
    private readonly ILogger<StubPaymentGateway> _logger;

    public StubPaymentGateway(ILogger<StubPaymentGateway> logger)
    {
        _logger = logger;
    }

    public Task<PaymentRefundResult> RefundAsync(PaymentRefundRequest request, CancellationToken ct)
    {
        // Takes the first 8 of the 32 hex digits of a hyphen-free GUID and uppercases them, giving
        // a reference such as STUB-3F9A0C1B. With only 8 digits, repeats are unlikely but
        // possible.
        var stubRef = "STUB-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        _logger.LogInformation(
            "[STUB PG REFUND] No real gateway call made. Gateway={PgId} OrigRef={Ref} " +
            "Amount={Amount} {Currency} TransactionId={TxId} TransactionTypeDetailId={TtdId} Reason={Reason} → StubRef={StubRef}",
            request.PaymentGatewayId,
            string.IsNullOrEmpty(request.OriginalPaymentReference) ? "<none>" : request.OriginalPaymentReference,
            request.Amount,
            string.IsNullOrEmpty(request.Currency) ? "<unset>" : request.Currency,
            request.TransactionId,
            request.TransactionTypeDetailId,
            string.IsNullOrEmpty(request.Reason) ? "<none>" : request.Reason,
            stubRef);

        // The task is already completed, so awaiting callers continue at once.
        return Task.FromResult(PaymentRefundResult.Stubbed(
            referenceId: stubRef,
            message: "Payment-gateway refund stubbed (no real PG call) — replace StubPaymentGateway with a real adapter before production."));
    }

    public Task<PaymentVoidResult> VoidAuthorizationAsync(PaymentVoidRequest request, CancellationToken ct)
    {
        // The STUB-V- prefix tells void references apart from refund references, for example
        // STUB-V-3F9A0C1B against STUB-3F9A0C1B.
        var stubRef = "STUB-V-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        // Logs the same fields as a refund except amount and currency, which a void request does
        // not carry.
        _logger.LogInformation(
            "[STUB PG VOID] No real gateway call made. Gateway={PgId} OrigRef={Ref} " +
            "TransactionId={TxId} TransactionTypeDetailId={TtdId} Reason={Reason} → StubRef={StubRef}",
            request.PaymentGatewayId,
            string.IsNullOrEmpty(request.OriginalPaymentReference) ? "<none>" : request.OriginalPaymentReference,
            request.TransactionId,
            request.TransactionTypeDetailId,
            string.IsNullOrEmpty(request.Reason) ? "<none>" : request.Reason,
            stubRef);

        return Task.FromResult(PaymentVoidResult.Stubbed(
            referenceId: stubRef,
            message: "Payment-gateway void stubbed (no real PG call) — replace StubPaymentGateway with a real adapter before production."));
    }
}
