/*
 * Validates agency top-up requests and passes them to the repository, turning each outcome of Save
 * and Approve into an AgencyTopupSaveResult with a success flag and a message. Save and Approve
 * check their input in a fixed order and return at the first failure, before any repository call.
 * Repository exceptions are logged as warnings and reported with a generic message instead of
 * being thrown. List and GetById forward straight to the repository. When no user name is given,
 * writes are recorded under "admin".
 */
using Microsoft.Extensions.Logging;
using Admin.DTO;
using Admin.Repository.AgencyTopup;

namespace Admin.Services.AgencyTopup
{
    public class AgencyTopupService : IAgencyTopupService
    {
        private readonly IAgencyTopupRepository repository;
        private readonly ILogger<AgencyTopupService> logger;

        public AgencyTopupService(IAgencyTopupRepository repository, ILogger<AgencyTopupService> logger)
        {
            this.repository = repository;
            this.logger = logger;
        }

        public async Task<AgencyTopupSaveResult> Save(AgencyTopupSaveRequest req, long currentUserId, string userName)
        {
            if (req is null)
            {
                return Fail("Request is required.");
            }

            if (req.AgencyId <= 0)
            {
                return Fail("Agency is required.");
            }

            if (req.Amount <= 0)
            {
                return Fail("Amount must be greater than zero.");
            }

            if (string.IsNullOrWhiteSpace(req.Currency))
            {
                return Fail("Currency is required.");
            }

            // A BankPaymentId of 0 marks a new top-up, so the status is forced to 1 before saving;
            // for an existing row the caller's Status is passed through unchanged.
            if (req.BankPaymentId == 0)
            {
                req.Status = 1; // insert default
            }

            try
            {
                var bankPaymentId = await repository.Save(req, userName ?? "admin");
                // The repository returns an id, and zero or a negative value is treated as a
                // failed save even though no exception was raised.
                if (bankPaymentId <= 0)
                {
                    return Fail("Save failed.");
                }

                return new AgencyTopupSaveResult
                {
                    Success = true,
                    Message = "Top-up saved.",
                    BankPaymentId = req.BankPaymentId
                };
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "Topup save failed");
                return Fail("Save failed.");
            }
        }

        public async Task<List<AgencyTopupListItem>> List(string agencyCsv, int status, DateTime fromDate, DateTime toDate)
        {
            // A null agency list is sent as "0", so the repository always receives a string.
            return await repository.List(agencyCsv ?? "0", status, fromDate, toDate);
        }

        public async Task<AgencyTopupListItem?> GetById(long bankPaymentId)
        {
            return await repository.GetById(bankPaymentId);
        }

        public async Task<AgencyTopupSaveResult> Approve(AgencyTopupApprovalRequest req, long currentUserId, string userName)
        {
            if (req is null)
            {
                return Fail("Request is required.");
            }

            if (req.BankPaymentId <= 0)
            {
                return Fail("BankPaymentId is required.");
            }

            // Only 2 and 3 are accepted, and the success message is picked from that value: 2
            // gives "Top-up authorized." and 3 gives "Top-up rejected.".
            if (req.Status != 2 && req.Status != 3)
            {
                return Fail("Status must be 2 (Authorized) or 3 (Rejected).");
            }

            try
            {
                var updated = await repository.Approve(req, userName ?? "admin");
                // An update count of zero or less is reported as a failed update rather than as an
                // error.
                if (updated <= 0)
                {
                    return Fail("Update failed.");
                }

                return new AgencyTopupSaveResult
                {
                    Success = true,
                    Message = req.Status == 2 ? "Top-up authorized." : "Top-up rejected.",
                    BankPaymentId = req.BankPaymentId
                };
            }
            catch (Exception ex)
            {
                logger.LogWarning(ex, "Topup approval failed for BankPaymentId={Id}", req.BankPaymentId);
                return Fail("Update failed.");
            }
        }

        /// <summary>
        /// Builds the failure result; BankPaymentId is left at its default value.
        /// </summary>
        private static AgencyTopupSaveResult Fail(string msg)
            => new AgencyTopupSaveResult { Success = false, Message = msg };
    }
}
