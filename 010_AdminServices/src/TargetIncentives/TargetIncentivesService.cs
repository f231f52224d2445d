/*
 * Lists target-incentive rows by agency, by user and month, or by key. It also saves a batch of
 * rows for one sub-branch and user. Save checks the request and every row before writing anything.
 * It then saves the rows one at a time in list order, each as an edit or an insert depending on
 * its KeyId.
 */
using Admin.DTO;
using Admin.Repository.TargetIncentives;

namespace Admin.Services.TargetIncentives
{
    public class TargetIncentivesService : ITargetIncentivesService
    {
        private readonly ITargetIncentivesRepository repository;

        public TargetIncentivesService(ITargetIncentivesRepository repository)
        {
            this.repository = repository;
        }

        public async Task<List<TargetIncentiveDTO>> ListByAgency(int agencyId)
        {
            return await repository.ListByAgency(agencyId);
        }

        public async Task<List<TargetIncentiveDTO>> ListByUser(string userName, string month)
        {
            return await repository.ListByUser(userName, month);
        }

        public async Task<List<TargetIncentiveDTO>> EditByKeyId(int keyId)
        {
            return await repository.EditByKeyId(keyId);
        }

        public async Task<TargetIncentivesSaveResult> Save(TargetIncentivesSaveRequest req, string userName)
        {
            if (req is null)
            {
                return new TargetIncentivesSaveResult { Success = false, Message = "Request is required." };
            }

            if (req.SubBranchId <= 0)
            {
                return new TargetIncentivesSaveResult { Success = false, Message = "Agency is required." };
            }

            if (string.IsNullOrWhiteSpace(req.UserId))
            {
                return new TargetIncentivesSaveResult { Success = false, Message = "User is required." };
            }

            if (req.Rows is null || req.Rows.Count == 0)
            {
                return new TargetIncentivesSaveResult { Success = false, Message = "At least one row is required." };
            }

            // Every row is checked here before the loop, so a single row missing Year or Month
            // stops the whole batch before any row is saved.
            if (req.Rows.Any(r => string.IsNullOrWhiteSpace(r.Year) || string.IsNullOrWhiteSpace(r.Month)))
            {
                return new TargetIncentivesSaveResult { Success = false, Message = "Year and Month are required for each row." };
            }

            foreach (var row in req.Rows)
            {
                // A positive KeyId marks an existing row and passes 1; otherwise 0 requests an
                // insert. For example, rows with KeyId 7 and 0 are sent as an edit and an insert.
                var isEdit = row.KeyId > 0 ? 1 : 0;
                // Rows are awaited in sequence with no exception handling here. A failure on a
                // later row therefore propagates to the caller after earlier rows have already
                // been passed to the repository. A null user name is sent as an empty string.
                await repository.Save(row, req.SubBranchId, req.UserId, userName ?? string.Empty, row.KeyId, isEdit);
            }

            return new TargetIncentivesSaveResult { Success = true, Message = "Saved." };
        }
    }
}
