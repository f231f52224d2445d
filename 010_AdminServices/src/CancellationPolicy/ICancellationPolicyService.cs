/*
 * Lists, fetches, saves and toggles flight cancellation policies. Writes return
 * CancellationPolicySaveResult.
 */
using Admin.DTO;

namespace Admin.Services.CancellationPolicy;

/// <summary>
/// Cancellation policies on flight reservations.
/// Two tabs in UI: "Current" (Status=1) and "Expired" (Status=0).
/// "Expired" is automatic — the SP applies DATEDIFF(DD, ValidTo, GETDATE()) &gt; 0.
/// </summary>
public interface ICancellationPolicyService
{
    /// <summary>
    /// Both filters are nullable, so a caller can leave either the current set or the expired set
    /// unspecified.
    /// </summary>
    Task<List<CancellationPolicyDTO>> List(bool? showCurrent, bool? showPrevious);
    Task<CancellationPolicyDTO?> GetById(long policyId);
    Task<CancellationPolicySaveResult> Save(CancellationPolicySaveRequest req);
    /// <summary>Flips Status.</summary>
    Task<CancellationPolicySaveResult> Toggle(long policyId);
}
