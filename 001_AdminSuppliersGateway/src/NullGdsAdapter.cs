using Admin.Suppliers.Abstractions;
using Microsoft.Extensions.Logging;

namespace Admin.Suppliers.Gateway;

/// <summary>
/// Stub implementation of <see cref="IGdsAdapter"/>. Every call:
///   1. Logs a structured "[STUB GDS …]" line (e.g. "[STUB GDS CANCEL]",
///      "[STUB GDS VOID]") with the request context. This lets you search the
///      logs to see which workflow-action runs hit the stub.
///   2. Returns a successful pseudo-acknowledgement, with a STUB-prefixed
///      reference where the result carries one. The workflow executor's
///      post-step can then proceed as if the real GDS had responded.
/// </summary>
public sealed class NullGdsAdapter : IGdsAdapter
{
    private readonly ILogger<NullGdsAdapter> _logger;

    public NullGdsAdapter(ILogger<NullGdsAdapter> logger) => _logger = logger;

    /// <summary>
    /// Cancel is the only action that makes no reference, so its log line ends with a fixed
    /// Cancelled=true instead of a StubRef.
    /// </summary>
    public Task<GdsCancelResult> CancelPnrAsync(GdsCancelRequest request, CancellationToken ct)
    {
        _logger.LogInformation(
            "[STUB GDS CANCEL] No real GDS call made. " +
            "ApiId={ApiId} HapId={HapId} SupplierPNR={Pnr} UniversalRecord={UR} " +
            "Route={Start}-{End} TransactionId={TxId} TransactionTypeDetailId={TtdId} " +
            "→ returning Cancelled=true",
            request.ApiId, request.HapId,
            string.IsNullOrEmpty(request.SupplierPnr) ? "<none>" : request.SupplierPnr,
            string.IsNullOrEmpty(request.UniversalRecord) ? "<none>" : request.UniversalRecord,
            request.StartPoint ?? "?", request.EndPoint ?? "?",
            request.TransactionId, request.TransactionTypeDetailId);

        // Task.FromResult gives an already-completed task, so a caller awaiting it carries on at
        // once with no I/O in between.
        return Task.FromResult(GdsCancelResult.Stubbed(
            "PNR cancelled (stub) — no real GDS call. " +
            "Replace NullGdsAdapter with real per-provider adapters before production."));
    }

    public Task<GdsVoidResult> VoidTicketAsync(GdsVoidRequest request, CancellationToken ct)
    {
        // Format "N" writes the GUID as 32 hex digits without hyphens. The first 8 are
        // upper-cased, so the reference is "STUB-GV-" followed by eight characters from 0-9 and
        // A-F. The same value is logged and returned so the log line and the result can be
        // matched.
        var stubRef = "STUB-GV-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

        // An empty ticket list logs as "<all-on-pnr>" with TicketCount=0. A list of two ticket
        // numbers logs both, joined by a comma, with TicketCount=2.
        _logger.LogInformation(
            "[STUB GDS VOID] No real GDS call made. " +
            "ApiId={ApiId} HapId={HapId} SupplierPNR={Pnr} UniversalRecord={UR} " +
            "TicketCount={TicketCount} Tickets={Tickets} " +
            "Route={Start}-{End} TransactionId={TxId} TransactionTypeDetailId={TtdId} → " +
            "StubRef={StubRef}",
            request.ApiId, request.HapId,
            string.IsNullOrEmpty(request.SupplierPnr) ? "<none>" : request.SupplierPnr,
            string.IsNullOrEmpty(request.UniversalRecord) ? "<none>" : request.UniversalRecord,
            request.TicketNumbers.Count,
            request.TicketNumbers.Count == 0 ? "<all-on-pnr>" : string.Join(",", request.TicketNumbers),
            request.StartPoint ?? "?", request.EndPoint ?? "?",
            request.TransactionId, request.TransactionTypeDetailId,
            stubRef);

        // Returns the same reference that was written to the log above.
        return Task.FromResult(GdsVoidResult.Stubbed(
            stubRef,
            "Ticket voided (stub) — no real GDS call. " +
            "Replace NullGdsAdapter with real per-provider adapters before production. " +
            "NOTE: real adapters must enforce the per-airline same-day void window."));
    }

    public Task<GdsRetrieveResult> RetrievePnrAsync(GdsRetrieveRequest request, CancellationToken ct)
    {
        // Each action has its own reference prefix, except amend-request and amend-submit, which
        // share one.
        var stubRef = "STUB-GR-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        // Captured once and reused in the breadcrumb, the log line and the message, so all three
        // show the same instant. Format "o" is the round-trip ISO 8601 form.
        var nowUtc = DateTime.UtcNow.ToString("o");

        // A small JSON breadcrumb lets the operator tell "stub fired" apart from
        // "nothing returned" when skimming the workflow result payload.
        var stubGdsResponse =
            "{\"stub\":true,\"retrievedAt\":\"" + nowUtc + "\"," +
            $"\"apiId\":{request.ApiId}," +
            $"\"hapId\":{request.HapId}," +
            $"\"supplierPnr\":\"{request.SupplierPnr ?? string.Empty}\"," +
            $"\"universalRecord\":\"{request.UniversalRecord ?? string.Empty}\"," +
            $"\"flightBookingId\":{request.FlightBookingId}," +
            "\"note\":\"STUB-RETRIEVED — no real GDS call. Replace NullGdsAdapter with real per-provider adapters before production.\"}";

        // Unlike the other actions, retrieve also logs the booking's own Pnr and FlightBookingId
        // next to the supplier PNR.
        _logger.LogInformation(
            "[STUB GDS RETRIEVE] No real GDS call made. " +
            "ApiId={ApiId} HapId={HapId} PNR={Pnr} SupplierPNR={SupplierPnr} UniversalRecord={UR} " +
            "Route={Start}-{End} FlightBookingId={BookingId} TransactionId={TxId} TransactionTypeDetailId={TtdId} → " +
            "StubRef={StubRef} RetrievedAt={RetrievedAt}",
            request.ApiId, request.HapId,
            string.IsNullOrEmpty(request.Pnr) ? "<none>" : request.Pnr,
            string.IsNullOrEmpty(request.SupplierPnr) ? "<none>" : request.SupplierPnr,
            string.IsNullOrEmpty(request.UniversalRecord) ? "<none>" : request.UniversalRecord,
            request.StartPoint ?? "?", request.EndPoint ?? "?",
            request.FlightBookingId,
            request.TransactionId, request.TransactionTypeDetailId,
            stubRef, nowUtc);

        // The JSON breadcrumb goes back as the response payload, and the message repeats the
        // retrieval timestamp.
        return Task.FromResult(GdsRetrieveResult.Stubbed(
            stubRef,
            stubGdsResponse,
            $"PNR retrieved (stub) — no real GDS call. STUB-RETRIEVED at {nowUtc}. " +
            "Replace NullGdsAdapter with real per-provider adapters before production."));
    }

    public Task<GdsAmendResult> AmendPnrAsync(GdsAmendRequest request, CancellationToken ct)
    {
        var stubRef = "STUB-GA-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

        _logger.LogInformation(
            "[STUB GDS AMEND-REQUEST] No real GDS call made. " +
            "ApiId={ApiId} HapId={HapId} SupplierPNR={Pnr} UniversalRecord={UR} " +
            "Route={Start}-{End} Description={Desc} TransactionId={TxId} TransactionTypeDetailId={TtdId} → " +
            "StubRef={StubRef}",
            request.ApiId, request.HapId,
            string.IsNullOrEmpty(request.SupplierPnr) ? "<none>" : request.SupplierPnr,
            string.IsNullOrEmpty(request.UniversalRecord) ? "<none>" : request.UniversalRecord,
            request.StartPoint ?? "?", request.EndPoint ?? "?",
            string.IsNullOrEmpty(request.AmendmentDescription) ? "<none>" : request.AmendmentDescription,
            request.TransactionId, request.TransactionTypeDetailId,
            stubRef);

        // Uses the same result type as SubmitAmendmentAsync; only the message text differs.
        return Task.FromResult(GdsAmendResult.Stubbed(
            stubRef,
            "Amend request queued (stub) — no real GDS call. " +
            "Replace NullGdsAdapter with real per-provider adapters before production."));
    }

    public Task<GdsAmendResult> SubmitAmendmentAsync(GdsAmendRequest request, CancellationToken ct)
    {
        // Mirrors AmendPnrAsync. It logs under an AMEND-SUBMIT tag so log
        // searches split cleanly between "amend created" and "amend
        // submitted to GDS" events.
        var stubRef = "STUB-GA-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

        _logger.LogInformation(
            "[STUB GDS AMEND-SUBMIT] No real GDS call made. " +
            "ApiId={ApiId} HapId={HapId} SupplierPNR={Pnr} UniversalRecord={UR} " +
            "Route={Start}-{End} Description={Desc} FareDiff={FareDiff} {Currency} " +
            "TransactionId={TxId} TransactionTypeDetailId={TtdId} → " +
            "StubRef={StubRef}",
            request.ApiId, request.HapId,
            string.IsNullOrEmpty(request.SupplierPnr) ? "<none>" : request.SupplierPnr,
            string.IsNullOrEmpty(request.UniversalRecord) ? "<none>" : request.UniversalRecord,
            request.StartPoint ?? "?", request.EndPoint ?? "?",
            string.IsNullOrEmpty(request.AmendmentDescription) ? "<none>" : request.AmendmentDescription,
            request.FareDifferenceAmount?.ToString() ?? "<none>",
            request.FareDifferenceCurrency ?? "?",
            request.TransactionId, request.TransactionTypeDetailId,
            stubRef);

        // The reference here is new to this call and has no link to one made earlier by
        // AmendPnrAsync.
        return Task.FromResult(GdsAmendResult.Stubbed(
            stubRef,
            "Amend submitted (stub) — no real GDS call. " +
            "Replace NullGdsAdapter with real per-provider adapters before production."));
    }

    /// <summary>
    /// Split is the only action that returns two generated values: a reference and a made-up new
    /// PNR.
    /// </summary>
    public Task<GdsSplitResult> SplitPnrAsync(GdsSplitRequest request, CancellationToken ct)
    {
        // Two separate GUIDs are drawn, so the reference and the new PNR share nothing but their
        // format.
        var stubRef = "STUB-GS-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();
        var stubNewPnr = "STUB-SPLIT-" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

        _logger.LogInformation(
            "[STUB GDS SPLIT-PNR] No real GDS call made. " +
            "ApiId={ApiId} HapId={HapId} FlightBookingId={BookingId} SourcePNR={Pnr} SupplierPNR={SupplierPnr} " +
            "UniversalRecord={UR} Route={Start}-{End} PassengerIdsToSplit=[{Pax}] PaxCount={PaxCount} " +
            "Operator={Operator} TransactionId={TxId} TransactionTypeDetailId={TtdId} → " +
            "StubRef={StubRef} NewSupplierPNR={NewPnr}",
            request.ApiId, request.HapId, request.FlightBookingId,
            string.IsNullOrEmpty(request.Pnr) ? "<none>" : request.Pnr,
            string.IsNullOrEmpty(request.SupplierPnr) ? "<none>" : request.SupplierPnr,
            string.IsNullOrEmpty(request.UniversalRecord) ? "<none>" : request.UniversalRecord,
            request.StartPoint ?? "?", request.EndPoint ?? "?",
            request.PassengerIdsToSplit.Count == 0 ? "<none>" : string.Join(",", request.PassengerIdsToSplit),
            request.PassengerIdsToSplit.Count,
            string.IsNullOrEmpty(request.OperatorUserName) ? "<none>" : request.OperatorUserName,
            request.TransactionId, request.TransactionTypeDetailId,
            stubRef, stubNewPnr);

        // Returns both generated values exactly as they were logged, so the StubRef and
        // NewSupplierPNR in the log match the result.
        return Task.FromResult(GdsSplitResult.Stubbed(
            stubRef,
            stubNewPnr,
            "PNR split (stub) — no real GDS call. " +
            "Replace NullGdsAdapter with real per-provider adapters before production. " +
            "NOTE: most legacy suppliers DO NOT expose an online split — only Sabre's Divide-PNR is wired up in the legacy admin (ReportsJsonController.cs:17977). A real adapter should return Success=false for unsupported suppliers and let the workflow record the split offline."));
    }
}
