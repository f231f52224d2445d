/*
 * Lists, saves and toggles cancellation policies. List filters the full repository list in memory
 * by active state. Toggle reads the policy first so it can send the policy's Api value along with
 * the flipped active flag.
 */
using Admin.DTO;
using Admin.Repository.CancellationPolicy;

#nullable enable
namespace Admin.Services.CancellationPolicy
{
    public class CancellationPolicyService : ICancellationPolicyService
    {
        private readonly ICancellationPolicyRepository _repository;

        public CancellationPolicyService(ICancellationPolicyRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<CancellationPolicyDTO>> List(bool? showCurrent, bool? showPrevious)
        {
            var all = await _repository.List();
            // The defaults mean current on and previous off, so List(null, null) returns only
            // active policies.
            bool wantCurrent = showCurrent ?? true;
            bool wantPrevious = showPrevious ?? false;
            if (wantCurrent && wantPrevious) return all;          // both => everything
            if (!wantCurrent && !wantPrevious) return all;        // neither => everything
            // Exactly one flag is set here: current keeps active rows, and previous keeps inactive
            // ones. For example, List(false, true) returns only inactive policies.
            return wantCurrent
                ? all.Where(r => r.IsActive).ToList()
                : all.Where(r => !r.IsActive).ToList();
        }

        public async Task<CancellationPolicyDTO> GetById(long policyId)
            => await _repository.GetById(policyId);

        public async Task<CancellationPolicySaveResult> Save(CancellationPolicySaveRequest req)
        {
            if (req == null) return new CancellationPolicySaveResult { Success = false, Message = "Request is required." };
            // Checks run in order with the first failure returned. Days may be zero, but the API
            // and property type ids must be positive.
            if (req.Api <= 0) return new CancellationPolicySaveResult { Success = false, Message = "API is required." };
            if (req.Days < 0) return new CancellationPolicySaveResult { Success = false, Message = "Day must be a non-negative number." };
            if (req.TransactionTypeId <= 0) return new CancellationPolicySaveResult { Success = false, Message = "Property type is required." };

            bool ok = await _repository.Save(req);
            return ok
                ? new CancellationPolicySaveResult { Success = true, PolicyId = req.PolicyId, Message = "Policy saved." }
                : new CancellationPolicySaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<CancellationPolicySaveResult> Toggle(long policyId)
        {
            if (policyId <= 0) return new CancellationPolicySaveResult { Success = false, Message = "Invalid id." };
            // A non-positive id was already rejected; a missing row reports "Row not found."
            // instead of toggling.
            var current = await _repository.GetById(policyId);
            if (current == null) return new CancellationPolicySaveResult { Success = false, Message = "Row not found." };

            bool nowActive = !current.IsActive;
            // The stored Api is sent alongside the negated active flag.
            bool ok = await _repository.Toggle(policyId, current.Api, nowActive);
            return ok
                ? new CancellationPolicySaveResult { Success = true, PolicyId = policyId, Message = "Status toggled." }
                : new CancellationPolicySaveResult { Success = false, Message = "Toggle failed." };
        }
    }
}
