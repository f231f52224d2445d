/*
 * Defines the contract between back-office booking tools and airline reservation system
 * integrations: one adapter interface with an async method per booking operation, each taking its
 * own request type and returning its own result type. Every request carries ApiId, HapId, two
 * transaction ids and start and end points alongside the booking identifiers it works on. A
 * supplier adapter adds CanHandle over an integer id, so a caller can check an implementation
 * against a request before calling it. Every result has a success flag and a message, plus Stubbed
 * and Failed factories: Stubbed always reports success with the given values, and Failed always
 * reports failure with only a message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Admin.Suppliers.Abstractions;

/// <summary>
/// Every operation is asynchronous and takes a CancellationToken; AmendPnrAsync and
/// SubmitAmendmentAsync share one request type and one result type.
/// </summary>
public interface IGdsAdapter
{
    Task<GdsCancelResult> CancelPnrAsync(GdsCancelRequest request, CancellationToken ct);
    Task<GdsVoidResult> VoidTicketAsync(GdsVoidRequest request, CancellationToken ct);
    Task<GdsRetrieveResult> RetrievePnrAsync(GdsRetrieveRequest request, CancellationToken ct);
    Task<GdsAmendResult> AmendPnrAsync(GdsAmendRequest request, CancellationToken ct);
    Task<GdsAmendResult> SubmitAmendmentAsync(GdsAmendRequest request, CancellationToken ct);
    Task<GdsSplitResult> SplitPnrAsync(GdsSplitRequest request, CancellationToken ct);
}

public interface IGdsSupplierAdapter : IGdsAdapter
{
    /// <summary>
    /// Takes an int of the same type as the ApiId on every request, letting a caller test an
    /// adapter against a request before passing it on.
    /// </summary>
    bool CanHandle(int apiId);
}

public sealed class GdsCancelRequest
{
    public int ApiId { get; init; }
    public int HapId { get; init; }
    /// <summary>
    /// default! only silences the nullable warning; an instance built without setting SupplierPnr
    /// holds null here despite the non-nullable type.
    /// </summary>
    public string SupplierPnr { get; init; } = default!;
    public string? UniversalRecord { get; init; }
    public string? StartPoint { get; init; }
    public string? EndPoint { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
}

public sealed class GdsCancelResult
{
    public bool Cancelled { get; init; }
    public string? Message { get; init; }

    /// <summary>
    /// Sets Cancelled to true whatever the message says, so a stubbed cancel cannot be told apart
    /// from a real one by the flag alone.
    /// </summary>
    public static GdsCancelResult Stubbed(string message)
        => new() { Cancelled = true, Message = message };

    public static GdsCancelResult Failed(string message)
        => new() { Cancelled = false, Message = message };
}

public sealed class GdsVoidRequest
{
    public int ApiId { get; init; }
    public int HapId { get; init; }
    public string SupplierPnr { get; init; } = default!;
    public string? UniversalRecord { get; init; }
    public string? StartPoint { get; init; }
    public string? EndPoint { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    /// <summary>
    /// Defaults to an empty array, so an unset list enumerates as zero tickets instead of throwing
    /// on null.
    /// </summary>
    public IReadOnlyList<string> TicketNumbers { get; init; } = Array.Empty<string>();
}

public sealed class GdsVoidResult
{
    public bool Voided { get; init; }
    public string? Message { get; init; }
    public string? GdsReferenceId { get; init; }

    /// <summary>
    /// Only Stubbed sets GdsReferenceId; Failed leaves it null, so callers should check Voided
    /// before reading the reference.
    /// </summary>
    public static GdsVoidResult Stubbed(string referenceId, string message)
        => new() { Voided = true, GdsReferenceId = referenceId, Message = message };

    public static GdsVoidResult Failed(string message)
        => new() { Voided = false, Message = message };
}

public sealed class GdsRetrieveRequest
{
    public int ApiId { get; init; }
    public int HapId { get; init; }
    public long FlightBookingId { get; init; }
    public string? Pnr { get; init; }
    public string? SupplierPnr { get; init; }
    public string? UniversalRecord { get; init; }
    public string? StartPoint { get; init; }
    public string? EndPoint { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
}

public sealed class GdsRetrieveResult
{
    public bool Success { get; init; }
    public string? Message { get; init; }
    public string? RawPnrPayload { get; init; }
    public string? GdsReferenceId { get; init; }
    /// <summary>
    /// Both factories stamp this with DateTime.UtcNow when they build the result, failures
    /// included; a result built directly without setting it keeps DateTime.MinValue.
    /// </summary>
    public DateTime RetrievedAt { get; init; }

    public static GdsRetrieveResult Stubbed(string referenceId, string payload, string message)
        => new()
        {
            Success = true,
            GdsReferenceId = referenceId,
            RawPnrPayload = payload,
            Message = message,
            RetrievedAt = DateTime.UtcNow
        };

    public static GdsRetrieveResult Failed(string message)
        => new() { Success = false, Message = message, RetrievedAt = DateTime.UtcNow };
}

public sealed class GdsAmendRequest
{
    public int ApiId { get; init; }
    public int HapId { get; init; }
    public string SupplierPnr { get; init; } = default!;
    public string? UniversalRecord { get; init; }
    public string? StartPoint { get; init; }
    public string? EndPoint { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public string AmendmentDescription { get; init; } = default!;
    /// <summary>
    /// Amount and currency are separate nullable values, and nothing here checks that they are set
    /// together.
    /// </summary>
    public decimal? FareDifferenceAmount { get; init; }
    public string? FareDifferenceCurrency { get; init; }
}

public sealed class GdsAmendResult
{
    public bool Accepted { get; init; }
    public string? Message { get; init; }
    public string? GdsReferenceId { get; init; }

    public static GdsAmendResult Stubbed(string referenceId, string message)
        => new() { Accepted = true, GdsReferenceId = referenceId, Message = message };

    public static GdsAmendResult Failed(string message)
        => new() { Accepted = false, Message = message };
}

public sealed class GdsSplitRequest
{
    public int ApiId { get; init; }
    public int HapId { get; init; }
    public long FlightBookingId { get; init; }
    public string? Pnr { get; init; }
    public string? SupplierPnr { get; init; }
    public string? UniversalRecord { get; init; }
    public string? StartPoint { get; init; }
    public string? EndPoint { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    /// <summary>
    /// As with SupplierPnr, default! only silences the warning, so the object initializer must
    /// supply a value or this stays null.
    /// </summary>
    public string OperatorUserName { get; init; } = default!;
    /// <summary>
    /// Defaults to an empty array, so a split built without ids carries zero passengers.
    /// </summary>
    public IReadOnlyList<long> PassengerIdsToSplit { get; init; } = Array.Empty<long>();
}

public sealed class GdsSplitResult
{
    public bool Success { get; init; }
    public string? Message { get; init; }
    /// <summary>
    /// Set only by Stubbed; Failed leaves both this and GdsReferenceId null.
    /// </summary>
    public string? NewSupplierPnr { get; init; }
    public string? GdsReferenceId { get; init; }

    public static GdsSplitResult Stubbed(string referenceId, string newSupplierPnr, string message)
        => new()
        {
            Success = true,
            GdsReferenceId = referenceId,
            NewSupplierPnr = newSupplierPnr,
            Message = message
        };

    public static GdsSplitResult Failed(string message)
        => new() { Success = false, Message = message };
}
