/*
 * Carries the inputs and outcomes of the back-office flight booking actions: a query for which
 * next actions apply, then paired request and result types for cancel, void, retrieve, online
 * refund, offline refund, credit to customer, refund amount, amend, accounting push and PNR split.
 * Each request is an immutable init-only bag that identifies the booking by FlightBookingId,
 * TransactionId and TransactionTypeDetailId, plus agency and IATA branch. Each result pairs
 * Success, Message and Code with details specific to its operation. Results are built through
 * static Ok and Failure factories, and Failure fills only Success, Message and Code, so every
 * operation-specific field on a failed result stays null or zero.
 */
using System.Collections.Generic;
using System;
using Admin.DataTypes.DataKinds;

namespace Admin.Services.FlightBookings;

/// <summary>
/// Request DTO for querying next actions for a flight booking.
/// </summary>
public sealed class FlightActionQuery
{
    /// <summary>
    /// TransactionId, CurrentStatus and OperatorCustomerType all default to 0 when omitted, and
    /// nothing in this type rejects a zero value.
    /// </summary>
    public long TransactionId { get; init; }
    public int CurrentStatus { get; init; }
    public int OperatorCustomerType { get; init; }
}

/// <summary>
/// Represents an available action for a flight booking.
/// </summary>
public sealed class FlightNextAction
{
    public int Id { get; init; }
    /// <summary>
    /// Name and Label default to an empty string rather than null, so an action built without them
    /// can still be rendered without a null check.
    /// </summary>
    public string Name { get; init; } = "";
    public string Label { get; init; } = "";
}

/// <summary>
/// Request DTO for cancelling a flight booking.
/// </summary>
public sealed class FlightCancelBookingRequest
{
    /// <summary>
    /// The three booking keys are independent init values, and nothing in this type keeps them
    /// consistent with each other.
    /// </summary>
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    /// <summary>
    /// CancellationReason and the other string properties without an initializer are null when
    /// omitted, unlike ModifiedBy below.
    /// </summary>
    public string CancellationReason { get; init; }
    public string Email { get; init; }
    public int ApiId { get; init; }
    public string SupplierPnr { get; init; }
    public string UniversalRecord { get; init; }
    public string StartPoint { get; init; }
    public string EndPoint { get; init; }
    /// <summary>
    /// The payment fields sit beside RefundAmount and Currency, and they match the
    /// RefundReferenceId, RefundSuccess and RefundMessage fields on the cancel result.
    /// </summary>
    public int PaymentGatewayId { get; init; }
    public string OriginalPaymentReference { get; init; }
    /// <summary>
    /// This is nullable, so an omitted amount stays distinct from an explicit 0m refund.
    /// </summary>
    public decimal? RefundAmount { get; init; }
    public string Currency { get; init; }
    /// <summary>
    /// This defaults to string.Empty, so it is never null unless a caller assigns null explicitly;
    /// every request type below uses the same default.
    /// </summary>
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight booking cancellation operations.
/// </summary>
public sealed class FlightCancelBookingResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public string RefundReferenceId { get; init; }
    /// <summary>
    /// This flag has three states, and Ok and Failure both leave it null. Only a result built with
    /// an object initializer can report true or false here, separately from the overall Success
    /// flag.
    /// </summary>
    public bool? RefundSuccess { get; init; }
    public string RefundMessage { get; init; }
    public string GdsMessage { get; init; }
    
    /// <summary>
    /// Ok sets only Success and Message. The other properties are init-only and this is a class
    /// rather than a record, so `with` is not available; a success that carries refund or GDS
    /// references has to be built with its own object initializer.
    /// </summary>
    public static FlightCancelBookingResult Ok(string message) => new()
    {
        Success = true,
        Message = message
    };
    
    /// <summary>
    /// Code is optional, so Failure("Not found") yields Success false, the message, Code null and
    /// every other field null.
    /// </summary>
    public static FlightCancelBookingResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Request DTO for voiding flight tickets.
/// </summary>
public sealed class FlightVoidTicketRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string VoidReason { get; init; }
    public string Email { get; init; }
    public int ApiId { get; init; }
    public string SupplierPnr { get; init; }
    public string UniversalRecord { get; init; }
    public string StartPoint { get; init; }
    public string EndPoint { get; init; }
    /// <summary>
    /// This list has no initializer, unlike PassengerIdsToSplit on the split request, so it is null
    /// when omitted and must be checked before iterating.
    /// </summary>
    public IReadOnlyList<string> TicketNumbers { get; init; }
    public int PaymentGatewayId { get; init; }
    public string OriginalPaymentReference { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight ticket void operations.
/// </summary>
public sealed class FlightVoidTicketResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    /// <summary>
    /// VoidSuccess is nullable like RefundSuccess on the cancel result, and both factories leave it
    /// null.
    /// </summary>
    public string VoidReferenceId { get; init; }
    public bool? VoidSuccess { get; init; }
    public string VoidMessage { get; init; }
    public string GdsMessage { get; init; }
    
    public static FlightVoidTicketResult Ok(string message) => new()
    {
        Success = true,
        Message = message
    };
    
    public static FlightVoidTicketResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Request DTO for retrieving/refreshing flight booking from GDS.
/// </summary>
public sealed class FlightRetrieveBookingRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string Email { get; init; }
    public int ApiId { get; init; }
    public string Pnr { get; init; }
    public string SupplierPnr { get; init; }
    public string UniversalRecord { get; init; }
    public string StartPoint { get; init; }
    public string EndPoint { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight booking retrieval from GDS.
/// </summary>
public sealed class FlightRetrieveBookingResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public string GdsReferenceId { get; init; }
    public string GdsMessage { get; init; }
    public DateTime? RefreshedAt { get; init; }
    
    /// <summary>
    /// Both gdsReferenceId and retrievedAt are optional, so Ok("Refreshed") gives a success with
    /// GdsReferenceId and RefreshedAt both null. The time is not stamped here; it is only passed
    /// through from the caller.
    /// </summary>
    public static FlightRetrieveBookingResult Ok(string message, string gdsReferenceId = null, DateTime? retrievedAt = null) => new()
    {
        Success = true,
        Message = message,
        GdsReferenceId = gdsReferenceId,
        RefreshedAt = retrievedAt
    };
    
    public static FlightRetrieveBookingResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Request DTO for online refund of a flight booking.
/// </summary>
public sealed class FlightRefundBookingRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string RefundReason { get; init; }
    public string Email { get; init; }
    public int PaymentGatewayId { get; init; }
    public string OriginalPaymentReference { get; init; }
    /// <summary>
    /// RefundAmount is nullable, but BookingTotalAmount below is a plain decimal. An omitted total
    /// therefore reads 0m and looks the same as a real zero total.
    /// </summary>
    public decimal? RefundAmount { get; init; }
    public decimal BookingTotalAmount { get; init; }
    public string Currency { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight booking online refund operations.
/// </summary>
public sealed class FlightRefundBookingResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public string RefundReferenceId { get; init; }
    public bool? RefundSuccess { get; init; }
    public string RefundMessage { get; init; }
    public decimal? RefundedAmount { get; init; }
    public string RefundedCurrency { get; init; }
    
    /// <summary>
    /// The amount is taken as a non-nullable decimal, so every success carries a RefundedAmount,
    /// while Failure leaves it null. For example, Ok("Done", 0m, "USD", …) reports 0, not null;
    /// refundSuccess stays nullable even on success.
    /// </summary>
    public static FlightRefundBookingResult Ok(string message, decimal refundAmount, string currency, string referenceId = null, bool? refundSuccess = null, string refundMessage = null) => new()
    {
        Success = true,
        Message = message,
        RefundedAmount = refundAmount,
        RefundedCurrency = currency,
        RefundReferenceId = referenceId,
        RefundSuccess = refundSuccess,
        RefundMessage = refundMessage
    };
    
    public static FlightRefundBookingResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Internal action context for flight booking operations.
/// </summary>
public sealed class FlightBookingActionContext
{
    /// <summary>
    /// This context carries no booking, agency or payment data, only the transaction keys, culture
    /// and display or flow flags, and it cannot change after construction.
    /// </summary>
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int TransactionTypeId { get; init; } = (int)TransactionType.Flight;
    /// <summary>
    /// Culture defaults to "en" and IsB2bTicket to true, so an initializer that omits them gets
    /// those values rather than null or false; the other flags default to false.
    /// </summary>
    public string Culture { get; init; } = "en";
    public bool HidePrice { get; init; }
    public bool IsB2bTicket { get; init; } = true;
    public bool IsFixedPackage { get; init; }
    public bool IsFlightCombinationFlow { get; init; }
}

/// <summary>
/// Request DTO for marking flight booking as refunded (offline refund).
/// </summary>
public sealed class FlightRefundOfflineRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string RefundReason { get; init; }
    public string Email { get; init; }
    /// <summary>
    /// This list is null when omitted. PassengerRefundLine has no currency field, so the only
    /// currency on this request is Currency.
    /// </summary>
    public IReadOnlyList<PassengerRefundLine> PassengerRefunds { get; init; }
    /// <summary>
    /// TotalRefundAmount is optional alongside the per-passenger lines, and nothing in this type
    /// keeps it equal to the sum of the lines' RefundAmount values.
    /// </summary>
    public decimal? TotalRefundAmount { get; init; }
    public decimal BookingTotalAmount { get; init; }
    public string Currency { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// DTO for passenger refund line item.
/// </summary>
public sealed class PassengerRefundLine
{
    /// <summary>
    /// All amounts here are plain decimals that default to 0m, so an unset charge reads as zero
    /// rather than absent.
    /// </summary>
    public long PassengerId { get; init; }
    public decimal RefundAmount { get; init; }
    public decimal CancelChargeAgency { get; init; }
    public decimal RefundAmountFromAgency { get; init; }
    public decimal CancelChargeCompany { get; init; }
}

/// <summary>
/// Result DTO for flight booking offline refund operations.
/// </summary>
public sealed class FlightRefundOfflineResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public decimal? RefundedAmount { get; init; }
    public string RefundedCurrency { get; init; }
    /// <summary>
    /// This is 0 both on Failure and on an Ok built with passengersProcessed 0, so a count of 0
    /// alone does not mark a failure; Success has to be checked.
    /// </summary>
    public int PassengersProcessed { get; init; }
    public string FinalStatus { get; init; }
    
    /// <summary>
    /// FinalStatus is a string supplied by the caller, not an int status like
    /// FlightActionQuery.CurrentStatus. The amount is non-nullable, so every success carries a
    /// RefundedAmount.
    /// </summary>
    public static FlightRefundOfflineResult Ok(string message, decimal refundAmount, string currency, 
        int passengersProcessed, string finalStatus) => new()
    {
        Success = true,
        Message = message,
        RefundedAmount = refundAmount,
        RefundedCurrency = currency,
        PassengersProcessed = passengersProcessed,
        FinalStatus = finalStatus
    };
    
    public static FlightRefundOfflineResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Request DTO for refund to customer (CreditToCustomerCompany action).
/// </summary>
public sealed class FlightRefundToCustomerRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string RefundReason { get; init; }
    public string Email { get; init; }
    public int PaymentGatewayId { get; init; }
    public string OriginalPaymentReference { get; init; }
    public decimal? RefundAmount { get; init; }
    public decimal BookingTotalAmount { get; init; }
    public string Currency { get; init; }
    /// <summary>7 = wallet, 8 = direct bank (pair with ForceWalletCredit=false).</summary>
    public int? RefundPaymentMode { get; init; }
    /// <summary>Forces the refund to be credited to the wallet.</summary>
    public bool ForceWalletCredit { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight booking refund to customer operations.
/// </summary>
public sealed class FlightRefundToCustomerResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public decimal? RefundedAmount { get; init; }
    public string RefundedCurrency { get; init; }
    /// <summary>
    /// CreditPath and the two reference ids are set only through Ok. Ok takes both
    /// referenceId and walletReferenceId, so either one, both or neither may be null,
    /// depending on what the caller passes.
    /// </summary>
    public string CreditPath { get; init; }
    public string RefundReferenceId { get; init; }
    public string WalletReferenceId { get; init; }
    
    public static FlightRefundToCustomerResult Ok(string message, decimal refundAmount, string currency, 
        string creditPath, string referenceId = null, string walletReferenceId = null) => new()
    {
        Success = true,
        Message = message,
        RefundedAmount = refundAmount,
        RefundedCurrency = currency,
        CreditPath = creditPath,
        RefundReferenceId = referenceId,
        WalletReferenceId = walletReferenceId
    };
    
    public static FlightRefundToCustomerResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Request DTO for refund to customer amount operations (RefundAmountToCustomer action).
/// </summary>
public sealed class FlightRefundAmountRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string RefundReason { get; init; }
    public string Email { get; init; }
    public decimal? TotalRefundAmount { get; init; }
    /// <summary>
    /// This list is null when omitted. Each RefundAmountLine pairs a PassengerId with an Amount,
    /// and nothing here checks that the amounts add up to TotalRefundAmount or that the ids are
    /// unique.
    /// </summary>
    public IReadOnlyList<RefundAmountLine> Distribution { get; init; }
    public decimal BookingTotalAmount { get; init; }
    public string Currency { get; init; }
    /// <summary>7 = wallet, 8 = direct bank.</summary>
    public int? RefundPaymentMode { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// DTO for refund amount line item.
/// </summary>
public sealed class RefundAmountLine
{
    public long PassengerId { get; init; }
    public decimal Amount { get; init; }
}

/// <summary>
/// Result DTO for flight booking refund amount operations.
/// </summary>
public sealed class FlightRefundAmountResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public decimal? RefundedAmount { get; init; }
    public string RefundedCurrency { get; init; }
    public int PassengersProcessed { get; init; }
    public string FinalStatus { get; init; }
    public string WalletReferenceId { get; init; }
    
    /// <summary>
    /// This follows the offline refund result's Ok and adds walletReferenceId. The amount is
    /// non-nullable, so every success carries a RefundedAmount.
    /// </summary>
    public static FlightRefundAmountResult Ok(string message, decimal refundAmount, string currency, 
        int passengersProcessed, string finalStatus, string walletReferenceId = null) => new()
    {
        Success = true,
        Message = message,
        RefundedAmount = refundAmount,
        RefundedCurrency = currency,
        PassengersProcessed = passengersProcessed,
        FinalStatus = finalStatus,
        WalletReferenceId = walletReferenceId
    };
    
    public static FlightRefundAmountResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}
/// <summary>
/// Request DTO for amending flight booking (AmendIt action).
/// </summary>
public sealed class FlightAmendRequestRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    /// <summary>
    /// AmendmentDescription is the only free text this request adds; the other fields match the
    /// cancel request's booking and GDS locator fields.
    /// </summary>
    public string AmendmentDescription { get; init; }
    public string Email { get; init; }
    public int ApiId { get; init; }
    public string SupplierPnr { get; init; }
    public string UniversalRecord { get; init; }
    public string StartPoint { get; init; }
    public string EndPoint { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight booking amendment operations.
/// </summary>
public sealed class FlightAmendRequestResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public string GdsReferenceId { get; init; }
    public string GdsMessage { get; init; }
    
    /// <summary>
    /// Both GDS fields are optional and default to null, so a success can report no GDS reference
    /// at all.
    /// </summary>
    public static FlightAmendRequestResult Ok(string message, string gdsReferenceId = null, string gdsMessage = null) => new()
    {
        Success = true,
        Message = message,
        GdsReferenceId = gdsReferenceId,
        GdsMessage = gdsMessage
    };
    
    public static FlightAmendRequestResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}/// <summary>
/// Request DTO for pushing flight booking to TRAACS.
/// </summary>
public sealed class FlightPushToTraacsRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string Email { get; init; }
    /// <summary>
    /// BookingStatusCode is an int, and Amount is non-nullable, so an omitted amount reads 0m.
    /// </summary>
    public int BookingStatusCode { get; init; }
    public decimal Amount { get; init; }
    public string Currency { get; init; }
    public string Pnr { get; init; }
    /// <summary>
    /// This enum is nullable, so omitting it leaves no override set. The result reports PayloadKind
    /// as a string, not as this enum type.
    /// </summary>
    public Traacs.TraacsPayloadKind? PayloadKindOverride { get; init; }
    public string ModifiedBy { get; init; } = string.Empty;
}

/// <summary>
/// Result DTO for flight booking TRAACS push operations.
/// </summary>
public sealed class FlightPushToTraacsResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    public string TraacsReferenceId { get; init; }
    public DateTime? PushedAt { get; init; }
    public string PayloadKind { get; init; }
    
    /// <summary>
    /// requestedAt is non-nullable, so every success carries a PushedAt value, while Failure leaves it
    /// null.
    /// </summary>
    public static FlightPushToTraacsResult Ok(string message, string traacsReferenceId, DateTime requestedAt, string payloadKind) => new()
    {
        Success = true,
        Message = message,
        TraacsReferenceId = traacsReferenceId,
        PushedAt = requestedAt,
        PayloadKind = payloadKind
    };
    
    public static FlightPushToTraacsResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}

/// <summary>
/// Request DTO for FlightPNRSplit service.
/// </summary>
public sealed class FlightSplitPnrRequest
{
    public long FlightBookingId { get; init; }
    public long TransactionId { get; init; }
    public long TransactionTypeDetailId { get; init; }
    public int AgencyId { get; init; }
    public int IATABranchId { get; init; }
    public string Reason { get; init; }
    public string Email { get; init; }
    public int ApiId { get; init; }
    /// <summary>
    /// Pnr and SupplierPnr are carried separately, and the result reports the child booking's
    /// locator as NewSupplierPnr.
    /// </summary>
    public string Pnr { get; init; }
    public string SupplierPnr { get; init; }
    public string UniversalRecord { get; init; }
    public string StartPoint { get; init; }
    public string EndPoint { get; init; }
    /// <summary>
    /// PassengerIdsToSplit, which follows, defaults to an empty array, so it is never null when
    /// omitted. Nothing in this type requires it to hold at least one id.
    /// </summary>
    public string ModifiedBy { get; init; } = string.Empty;
    
    /// <summary>Passenger IDs to include in the new booking (split).</summary>
    public IReadOnlyList<long> PassengerIdsToSplit { get; init; } = Array.Empty<long>();
}

/// <summary>
/// Result DTO for FlightPNRSplit service execution.
/// </summary>
public sealed class FlightSplitPnrResult
{
    public bool Success { get; init; }
    public string Message { get; init; }
    public string Code { get; init; }
    
    /// <summary>The booking id of the newly created split booking.</summary>
    public long? NewFlightBookingId { get; init; }

    /// <summary>The new booking reference for the child booking.</summary>
    public string NewSupplierPnr { get; init; }
    
    /// <summary>GDS reference ID for the split operation.</summary>
    public string GdsReferenceId { get; init; }
    
    /// <summary>Timestamp when split was completed.</summary>
    public DateTime? SplitAt { get; init; }
    
    /// <summary>Number of passengers successfully split.</summary>
    public int PassengersSplit { get; init; }
    
    /// <summary>Optional GDS response message.</summary>
    public string GdsMessage { get; init; }
    
    /// <summary>
    /// newFlightBookingId and gdsMessage are optional, so Ok(msg, "ABC123", refId, 2, now) yields
    /// PassengersSplit 2 with NewFlightBookingId null. On success only timestamp is always set, along
    /// with the PNR, reference and count passed in.
    /// </summary>
    public static FlightSplitPnrResult Ok(string message, string newSupplierPnr, string gdsReferenceId, 
        int passengersSplit, DateTime timestamp, long? newFlightBookingId = null, string gdsMessage = null) => new()
    {
        Success = true,
        Message = message,
        NewSupplierPnr = newSupplierPnr,
        GdsReferenceId = gdsReferenceId,
        PassengersSplit = passengersSplit,
        SplitAt = timestamp,
        NewFlightBookingId = newFlightBookingId,
        GdsMessage = gdsMessage
    };
    
    /// <summary>
    /// Failure leaves PassengersSplit at 0 and NewFlightBookingId and SplitAt null.
    /// </summary>
    public static FlightSplitPnrResult Failure(string message, string errorCode = null) => new()
    {
        Success = false,
        Message = message,
        Code = errorCode
    };
}
