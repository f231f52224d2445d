/*
 * Records manual deductions from an agency wallet. It first validates the request and checks the
 * amount against the agency's usable balance. Failures come back as a result with a message
 * instead of an exception. The balance is read once before the save, and the save runs only if
 * that read succeeds.
 */
using Admin.DTO;
using Admin.Repository.WalletDeduction;
using Microsoft.Extensions.Logging;

namespace Admin.Services.WalletDeduction;

public class WalletDeductionService : IWalletDeductionService
{
    private readonly IWalletDeductionRepository _repo;
    private readonly ILogger<WalletDeductionService> _logger;

    public WalletDeductionService(IWalletDeductionRepository repository, ILogger<WalletDeductionService> logger)
        => (_repo, _logger) = (repository, logger);

    public async Task<WalletDeductionSaveResult> SaveDeduction(WalletDeductionSaveRequest req, long currentUserId, string userName)
    {
        if (req == null) return Fail("Request is required.");
        if (req.AgencyId <= 0) return Fail("Agency is required.");
        // Zero and negative amounts are both refused.
        if (req.Amount <= 0m) return Fail("Amount must be greater than zero.");
        if (string.IsNullOrWhiteSpace(req.Remarks)) return Fail("Remarks are required.");

        // Refuse a deduction that exceeds the current usable balance.
        try
        {
            var balance = await _repo.GetBalance(req.AgencyId);
            // The usable limit is deposit plus credit. For example, deposit 100 and credit 50: an
            // amount of 160 is refused and 150 is allowed. A null balance skips this check.
            if (balance != null && req.Amount > (balance.AvailableDepositBalance + balance.AvailableCreditBalance))
                return Fail("Deduction exceeds the agency's available balance.");
        }
        catch (Exception ex)
        {
            // A deduction is only recorded once the balance has been verified.
            _logger.LogWarning(ex, "Balance lookup failed for AgencyId={AgencyId}", req.AgencyId);
            return Fail("Unable to verify the agency's available balance.");
        }

        try
        {
            // A null user name is recorded as "admin".
            await _repo.SaveDeduction(req, userName ?? "admin");
            return new WalletDeductionSaveResult { Success = true, Message = "Deduction recorded." };
        }
        catch (Exception ex)
        {
            // The exception detail goes only to the log. The caller gets a generic message.
            _logger.LogWarning(ex, "Wallet deduction failed for AgencyId={AgencyId}", req.AgencyId);
            return Fail("Save failed.");
        }
    }

    /// <summary>
    /// This call has no try/catch, so repository exceptions reach the caller.
    /// </summary>
    public async Task<AgencyWalletBalance?> GetBalance(int agencyId)
        => await _repo.GetBalance(agencyId);

    private static WalletDeductionSaveResult Fail(string msg)
        => new() { Success = false, Message = msg };
}
