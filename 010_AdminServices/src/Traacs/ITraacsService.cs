/*
 * Declares the payload kinds and a cancellable async push to TRAACS.
 */
namespace Admin.Services.Traacs;

/// <summary>The kinds of payload TRAACS receives.</summary>
public enum TraacsPayloadKind
{
    /// <summary>
    /// Explicit numeric values keep each kind's number fixed regardless of member order.
    /// </summary>
    BookingPush = 0,
    RefundPush  = 1
}

/// <summary>
/// Push booking / refund payloads to TRAACS.
/// </summary>
public interface ITraacsService
{
    /// <summary>
    /// ct has no default, so every caller must pass a token.
    /// </summary>
    Task<TraacsPushResult> PushAsync(
        TraacsPushRequest request,
        CancellationToken ct);
}
