/*
 * Defines the payload and result for pushing a flight-booking transaction to Traacs, and a service
 * that only logs the push. PushAsync takes one UTC timestamp and builds a short reference. It
 * picks the target URL from app settings by payload kind, logs every field, and returns a
 * completed task whose result is always a success. No outbound request is made.
 */
using Admin.DTO.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Admin.Services.Traacs;

/// <summary>
/// Single push request payload pulled from a flight-booking row.
/// </summary>
public sealed class TraacsPushRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public string? Pnr { get; init; }
    public TraacsPayloadKind PayloadKind { get; init; }
    public int BookingStatusCode { get; init; }
    public decimal Amount { get; init; }
    public string? Currency { get; init; }
    /// <summary>Operator username for sender-of-record stamping.</summary>
    public string? OperatorUserName { get; init; }
}

public sealed class TraacsPushResult
{
    public bool Success { get; init; }
    /// <summary>Server-issued reference for the dispatched document (or
    /// "STUB-..." in the stub mode).</summary>
    public string? TraacsReferenceId { get; init; }
    public string? Message { get; init; }
    /// <summary>
    /// Taken from DateTime.UtcNow in the service, so it is in UTC.
    /// </summary>
    public DateTime RequestedAt { get; init; }

    /// <summary>
    /// Always marks success and stamps the reference and time.
    /// </summary>
    public static TraacsPushResult Stubbed(string referenceId, string message, DateTime requestedAt) =>
        new() { Success = true, TraacsReferenceId = referenceId, Message = message, RequestedAt = requestedAt };

    /// <summary>
    /// Sets Success to false with only a message and the time.
    /// </summary>
    public static TraacsPushResult Failed(string message, DateTime requestedAt) =>
        new() { Success = false, Message = message, RequestedAt = requestedAt };
}

/// <summary>
/// Stub implementation of <see cref="ITraacsService"/>. Logs at Information
/// and returns a synthetic stub reference without making any outbound ERP
/// call.
/// </summary>
public sealed class StubTraacsService : ITraacsService
{
    private readonly IOptions<AppSettingsOptions> _appSettings;
    private readonly ILogger<StubTraacsService> _logger;

    public StubTraacsService(IOptions<AppSettingsOptions> appSettings, ILogger<StubTraacsService> logger)
    {
        _appSettings = appSettings;
        _logger = logger;
    }

    /// <summary>
    /// The cancellation token is not observed, and no path returns a failure.
    /// </summary>
    public Task<TraacsPushResult> PushAsync(TraacsPushRequest request, CancellationToken ct)
    {
        // One timestamp is reused for the log and the result so that they match exactly.
        var now = DateTime.UtcNow;
        // "STUB-T-" plus the first 8 hex characters of a new GUID, in upper case, for example
        // STUB-T-9B2E41AF.
        var stubRef = "STUB-T-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

        // Resolve which Traacs URL would have been targeted (logged for
        // visibility); refund push has its own URL setting.
        var opts = _appSettings.Value;
        // Every kind other than RefundPush uses TraacsPushUrl.
        var pickedUrl = request.PayloadKind == TraacsPayloadKind.RefundPush
            ? opts.TraacsPushRefundUrl
            : opts.TraacsPushUrl;
        // A null or empty setting is shown as "<unset>" in both the log and the message.
        var targetUrl = string.IsNullOrEmpty(pickedUrl) ? "<unset>" : pickedUrl;

        _logger.LogInformation(
            "[STUB TRAACS PUSH] No real Traacs call made. " +
            "FlightBookingId={BookingId} TransactionId={TxId} TransactionTypeDetailId={TtdId} " +
            "PNR={Pnr} PayloadKind={Kind} BookingStatusCode={Status} Amount={Amount} {Currency} " +
            "Operator={Operator} TargetUrl={Url} → StubRef={StubRef} At={At}",
            request.FlightBookingId,
            request.TransactionId,
            request.TransactionTypeDetailId,
            string.IsNullOrEmpty(request.Pnr) ? "<none>" : request.Pnr,
            request.PayloadKind,
            request.BookingStatusCode,
            request.Amount,
            string.IsNullOrEmpty(request.Currency) ? "<unset>" : request.Currency,
            string.IsNullOrEmpty(request.OperatorUserName) ? "system" : request.OperatorUserName,
            targetUrl,
            stubRef,
            now.ToString("o"));

        // The message names the payload kind and the resolved URL. For a refund push with no URL
        // configured, it would read "...a RefundPush document to <unset>".
        return Task.FromResult(TraacsPushResult.Stubbed(
            referenceId: stubRef,
            message: $"Traacs push stubbed (no real ERP call) — would have POSTed a {request.PayloadKind} document to {targetUrl}. " +
                     "Replace StubTraacsService with a real adapter before production. " +
                     "See class XML doc for the HttpClient/Polly/idempotency-key/response-parsing/store-ref-back checklist.",
            requestedAt: now));
    }
}
