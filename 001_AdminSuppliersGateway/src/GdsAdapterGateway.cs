/*
 * Routes each booking action to a supplier plug-in chosen by the request's ApiId, and falls back
 * to the stub adapter when no plug-in claims it. Every public method resolves an adapter afresh
 * from the request and forwards the same request and token unchanged. It returns that adapter's
 * task without awaiting it, so results and exceptions come straight from the chosen adapter.
 */
using Admin.Suppliers.Abstractions;
using Microsoft.Extensions.Logging;

namespace Admin.Suppliers.Gateway;

/// <summary>
/// Single dispatch point for GDS calls from the modular admin.
///
/// Holds an injected list of <see cref="IGdsSupplierAdapter"/> plug-ins
/// plus a <see cref="NullGdsAdapter"/> fallback. For each call it picks the
/// first adapter whose <c>CanHandle(apiId)</c> returns <c>true</c>. If none
/// match, the null adapter handles the request and returns a clearly-labelled
/// stub response.
///
/// Adding a new provider is one <c>AddSingleton&lt;IGdsSupplierAdapter, …&gt;</c>
/// registration. The dispatch logic isn't touched.
/// </summary>
public sealed class GdsAdapterGateway : IGdsAdapter
{
    /// <summary>
    /// Walked again on every call. When two adapters claim the same ApiId, the one this sequence
    /// yields first always wins.
    /// </summary>
    private readonly IEnumerable<IGdsSupplierAdapter> _adapters;
    private readonly NullGdsAdapter _fallback;
    private readonly ILogger<GdsAdapterGateway> _logger;

    public GdsAdapterGateway(
        IEnumerable<IGdsSupplierAdapter> adapters,
        NullGdsAdapter fallback,
        ILogger<GdsAdapterGateway> logger)
    {
        _adapters = adapters;
        _fallback = fallback;
        _logger = logger;
    }

    /// <summary>
    /// Checks the adapters in sequence and stops at the first CanHandle hit; an empty sequence goes
    /// straight to the fallback. Example: if adapter A claims ApiId 3 and adapter B claims 3 and 7,
    /// then ApiId 7 picks B, ApiId 3 picks A, and ApiId 9 gets the fallback.
    /// </summary>
    private IGdsAdapter Resolve(int apiId)
    {
        foreach (var adapter in _adapters)
        {
            if (adapter.CanHandle(apiId)) return adapter;
        }

        // A miss is logged on every call rather than once, so each fallback dispatch leaves its
        // own line tied to its ApiId.
        _logger.LogInformation(
            "[GDS GATEWAY] No supplier adapter registered for ApiId={ApiId}; using NullGdsAdapter fallback.",
            apiId);
        return _fallback;
    }

    public Task<GdsCancelResult> CancelPnrAsync(GdsCancelRequest request, CancellationToken ct)
        => Resolve(request.ApiId).CancelPnrAsync(request, ct);

    public Task<GdsVoidResult> VoidTicketAsync(GdsVoidRequest request, CancellationToken ct)
        => Resolve(request.ApiId).VoidTicketAsync(request, ct);

    public Task<GdsRetrieveResult> RetrievePnrAsync(GdsRetrieveRequest request, CancellationToken ct)
        => Resolve(request.ApiId).RetrievePnrAsync(request, ct);

    public Task<GdsAmendResult> AmendPnrAsync(GdsAmendRequest request, CancellationToken ct)
        => Resolve(request.ApiId).AmendPnrAsync(request, ct);

    public Task<GdsAmendResult> SubmitAmendmentAsync(GdsAmendRequest request, CancellationToken ct)
        => Resolve(request.ApiId).SubmitAmendmentAsync(request, ct);

    public Task<GdsSplitResult> SplitPnrAsync(GdsSplitRequest request, CancellationToken ct)
        => Resolve(request.ApiId).SplitPnrAsync(request, ct);
}
