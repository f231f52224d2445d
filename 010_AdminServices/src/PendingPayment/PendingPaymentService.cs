/*
 * Validates admin requests to allocate an agency's pending payment and passes them, along with
 * balance and transaction lookups, to the pending-payment repository. Non-positive ids return
 * empty lists, and allocation reports every outcome as a result object instead of throwing.
 */
using Admin.DTO;
using Admin.Repository.PendingPayment;
using Microsoft.Extensions.Logging;

namespace Admin.Services.PendingPayment;

public class PendingPaymentService : IPendingPaymentService
{
    private readonly IPendingPaymentRepository _repository;
    private readonly ILogger<PendingPaymentService> _logger;

    public PendingPaymentService(IPendingPaymentRepository repository, ILogger<PendingPaymentService> logger)
    {
        _repository = repository;
        _logger = logger;
    }

    public async Task<List<PendingPaymentAgencyItem>> GetAgencyBalances(int? agencyId)
        => await _repository.GetAgencyBalances(agencyId);

    /// <summary>
    /// An agencyId of zero or below returns a new empty list without calling the repository, and
    /// GetTransactionById applies the same rule to its id.
    /// </summary>
    public async Task<List<PendingPaymentTransactionItem>> GetTransactionsByAgency(int agencyId)
        => agencyId <= 0 ? new List<PendingPaymentTransactionItem>() : await _repository.GetTransactionsByAgency(agencyId);

    public async Task<List<PendingPaymentTransactionItem>> GetTransactionById(int transactionId)
        => transactionId <= 0 ? new List<PendingPaymentTransactionItem>() : await _repository.GetTransactionById(transactionId);

    /// <summary>
    /// Checks run in order and the first one that fails supplies the message, so a request with
    /// AgencyId 0 and TransactionId 0 reports only Agency is required.
    /// </summary>
    public async Task<AllocatePendingPaymentResult> Allocate(AllocatePendingPaymentRequest req, long currentUserId, string userName)
    {
        if (req is null) return Fail("Request is required.");
        if (req.AgencyId <= 0) return Fail("Agency is required.");
        if (req.TransactionId <= 0) return Fail("Transaction is required.");
        if (req.AllocatedAmount <= 0m) return Fail("Allocated amount must be greater than zero.");
        try
        {
            // A null userName is sent to the repository as admin.
            var rows = await _repository.Allocate(req, userName ?? "admin");
            return rows > 0
                ? new AllocatePendingPaymentResult { Success = true, Message = "Payment allocated.", RowsAffected = rows }
                : Fail("Allocation failed.");
        }
        catch (Exception ex)
        {
            // An exception is logged with the transaction id and returns the same message as a
            // zero-row allocation.
            _logger.LogWarning(ex, "Allocate pending payment failed for TxId={TxId}", req.TransactionId);
            return Fail("Allocation failed.");
        }
    }

    private static AllocatePendingPaymentResult Fail(string msg) => new() { Success = false, Message = msg };
}
