/*
 * Defines the request and result for crediting an agency wallet, and a service that only logs the
 * credit. CreditAsync changes no balance. It builds a short reference, logs every field with
 * placeholders for empty text, and returns a completed task whose result is always a success.
 */
using Microsoft.Extensions.Logging;

namespace Admin.Services.Wallet;

/// <summary>
/// Single-row credit payload for the agency wallet adapter. Amount is in the
/// <b>booking currency</b>.
/// </summary>
public sealed class WalletCreditRequest
{
    public int AgencyId { get; init; }
    public decimal AmountInBookingCurrency { get; init; }
    public string BookingCurrency { get; init; } = string.Empty;
    public long BookingId { get; init; }
    public string? Reason { get; init; }
    /// <summary>Operator username for audit.</summary>
    public string? OperatorUserName { get; init; }
}

/// <summary>
/// NewBalance is never set by either factory, so it stays null.
/// </summary>
public sealed class WalletCreditResult
{
    public bool Success { get; init; }
    public decimal? NewBalance { get; init; }
    /// <summary>Adapter's internal reference for the ledger entry (or "STUB-..." in the stub mode).</summary>
    public string? ReferenceId { get; init; }
    public string? Message { get; init; }

    /// <summary>
    /// Always marks success and sets no balance.
    /// </summary>
    public static WalletCreditResult Stubbed(string referenceId, string message) =>
        new() { Success = true, ReferenceId = referenceId, Message = message };

    /// <summary>
    /// Sets Success to false and carries only a message.
    /// </summary>
    public static WalletCreditResult Failed(string message) =>
        new() { Success = false, Message = message };
}

/// <summary>
/// Stub implementation of <see cref="IWalletService"/>. Logs the payload at
/// Information and returns a synthetic stub reference without making any
/// real ledger call.
/// </summary>
public sealed class StubWalletService : IWalletService
{
    private readonly ILogger<StubWalletService> _logger;

    public StubWalletService(ILogger<StubWalletService> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// The cancellation token is not observed, and no path returns a failure.
    /// </summary>
    public Task<WalletCreditResult> CreditAsync(WalletCreditRequest request, CancellationToken ct)
    {
        // "STUB-W-" plus the first 8 hex characters of a new GUID, in upper case, for example
        // STUB-W-3F9A0C1B.
        var stubRef = "STUB-W-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

        _logger.LogInformation(
            "[STUB WALLET CREDIT] No real wallet mutation made. " +
            "AgencyId={AgencyId} Amount={Amount} {Currency} BookingId={BookingId} " +
            "Reason={Reason} Operator={Operator} → StubRef={StubRef}",
            request.AgencyId,
            request.AmountInBookingCurrency,
            string.IsNullOrEmpty(request.BookingCurrency) ? "<unset>" : request.BookingCurrency,
            request.BookingId,
            string.IsNullOrEmpty(request.Reason) ? "<none>" : request.Reason,
            string.IsNullOrEmpty(request.OperatorUserName) ? "system" : request.OperatorUserName,
            stubRef);

        // The result carries the same reference that was logged, so log lines and callers can be
        // matched.
        return Task.FromResult(WalletCreditResult.Stubbed(
            referenceId: stubRef,
            message: "Wallet credit stubbed (no real wallet mutation) — " +
                     "replace StubWalletService with a real adapter before production. " +
                     "See class XML doc for the per-agency table / currency conversion / " +
                     "idempotency / audit-row checklist."));
    }
}
