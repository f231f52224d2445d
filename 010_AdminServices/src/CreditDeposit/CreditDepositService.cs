/*
 * Checks a credit deposit request and records it through the repository, reporting the outcome as
 * a CreditDepositSaveResult instead of throwing. The checks run in order, and only the first
 * failing one is reported. A request that passes them all is saved under the given user name, or
 * under "admin" when that name is null.
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.CreditDeposit;

namespace Admin.Services.CreditDeposit
{
    public class CreditDepositService : ICreditDepositService
    {
        private readonly ICreditDepositRepository repository;
        private readonly ILogger<CreditDepositService> logger;

        public CreditDepositService(ICreditDepositRepository repository, ILogger<CreditDepositService> logger)
        {
            this.repository = repository;
            this.logger = logger;
        }

        public async Task<CreditDepositSaveResult> Save(CreditDepositSaveRequest req, string userName)
        {
            if (req is null)
            {
                return new CreditDepositSaveResult { Success = false, Message = "Request is required." };
            }

            if (req.AgencyId <= 0)
            {
                return new CreditDepositSaveResult { Success = false, Message = "Agency is required." };
            }

            if (string.IsNullOrWhiteSpace(req.TransactionMode))
            {
                return new CreditDepositSaveResult { Success = false, Message = "Transaction type is required." };
            }

            // Zero is rejected along with negative amounts; the amount is a decimal, so a value
            // such as 0.01 passes.
            if (req.Amount <= 0m)
            {
                return new CreditDepositSaveResult { Success = false, Message = "Amount must be greater than zero." };
            }

            if (string.IsNullOrWhiteSpace(req.Remarks))
            {
                return new CreditDepositSaveResult { Success = false, Message = "Remarks are required." };
            }

            try
            {
                // The repository's result is not inspected, so success means only that no
                // exception was raised. Any exception is logged and turned into a generic failure
                // message.
                await repository.Save(req, userName ?? "admin");
                return new CreditDepositSaveResult { Success = true, Message = "Deposit recorded." };
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "Save credit deposit failed");
                return new CreditDepositSaveResult { Success = false, Message = "Save failed." };
            }
        }
    }
}
