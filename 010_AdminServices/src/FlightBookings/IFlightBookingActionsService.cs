/*
 * Contract for staff actions on one flight booking. Print and view ticket URLs are built
 * synchronously from a shared action context. Cancel, void, retrieve, refund, amend, push and PNR
 * split run asynchronously, each taking its own request object and a cancellation token.
 * AmendRequestAsync and SendAmendRequestAsync share both request and result types.
 */
namespace Admin.Services.FlightBookings;

public interface IFlightBookingActionsService
{
    string GetPrintTicketUrl(FlightBookingActionContext ctx);
    string GetViewTicketUrl(FlightBookingActionContext ctx);

    Task<FlightCancelBookingResult> CancelBookingAsync(FlightCancelBookingRequest request, CancellationToken ct);
    Task<FlightVoidTicketResult> VoidTicketAsync(FlightVoidTicketRequest request, CancellationToken ct);
    Task<FlightRetrieveBookingResult> RetrieveBookingAsync(FlightRetrieveBookingRequest request, CancellationToken ct);
    Task<FlightRefundBookingResult> RefundBookingAsync(FlightRefundBookingRequest request, CancellationToken ct);
    Task<FlightRefundOfflineResult> RefundOfflineAsync(FlightRefundOfflineRequest request, CancellationToken ct);
    Task<FlightRefundToCustomerResult> RefundedToCustomerAsync(FlightRefundToCustomerRequest request, CancellationToken ct);
    Task<FlightRefundAmountResult> RefundAmountAsync(FlightRefundAmountRequest request, CancellationToken ct);
    Task<FlightAmendRequestResult> AmendRequestAsync(FlightAmendRequestRequest request, CancellationToken ct);
    Task<FlightAmendRequestResult> SendAmendRequestAsync(FlightAmendRequestRequest request, CancellationToken ct);
    Task<FlightPushToTraacsResult> PushToTraacsAsync(FlightPushToTraacsRequest request, CancellationToken ct);
    Task<FlightSplitPnrResult> SplitPnrAsync(FlightSplitPnrRequest request, CancellationToken ct);

    /// <summary>
    /// Returns the actions open for a booking query as a read-only list; the has delegate comes
    /// from the caller, so any string test the implementation makes is answered by the caller's own
    /// logic.
    /// </summary>
    Task<IReadOnlyList<FlightNextAction>> GetAllowedActionsAsync(FlightActionQuery query, Func<string, bool> has, CancellationToken ct);
}
