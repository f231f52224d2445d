/*
 * Lists, fetches, saves and toggles cancellation policies; there is no delete.
 */
using Admin.DTO;

namespace Admin.Repository.CancellationPolicy;

public interface ICancellationPolicyRepository
{
    Task<List<CancellationPolicyDTO>> List();
    Task<CancellationPolicyDTO?> GetById(long policyId);
    Task<bool> Save(CancellationPolicySaveRequest req);

    /// <summary>Flip policy_status with @api override. Returns true if a row was updated.</summary>
    Task<bool> Toggle(long policyId, int api, bool newStatus);
}
