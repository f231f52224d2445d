/*
 * Manages special deals. The list is scoped by the caller's nullable branch and agent flag, and
 * single deals are read by a long id. Save also receives the caller's user name, branch and
 * super-admin flag. Deals can be toggled and deleted by that id. Save returns DealSaveResult
 * rather than a bool, so callers read the outcome from that result.
 */
using Admin.DTO;

namespace Admin.Services.DealManagement;

/// <summary>
/// Deal Management (Special Deals) for the DORSARIO v12 Admin Panel.
///
/// 3 booking types (Flight / Hotel / Car) × multi-scope (BranchUnit /
/// Agency / HAP). v12 adds four post-save gating checks that v9 didn't have:
///   1. Branch-unit ↔ user-branch match (defense-in-depth — cross-branch save 403)
///   2. Email template existence (A_Email_Setting by type 13/17/49)
///   3. SMS template existence (A_SMS_Setting by type 13/17/49)
///   4. Portal notification title/body (B_Notification_Setting type 13/17/49)
///
/// Send-to-selected-agency fan-out (Save path v12-only — not in v9 create-save):
/// After Save succeeds on Agency-scope creates, fires the per-agency
/// notification SP variants (spSendEmailSelectedAgency + spSendSMSSelectedAgency)
/// so only agencies the admin picked in the UI receive the email/SMS instead
/// of every agency under the branch.
/// </summary>
public interface IDealManagementService
{
    /// <summary>
    /// List all deals visible to the caller. WasDeleted=0 always; the SP
    /// excludes Status=0 (disabled) by default unless caller passes flags.
    /// iataBranchId comes from the JWT middleware; DMC overrides to IsDMC=1 inside SP.
    /// </summary>
    Task<List<DealManagementRow>> GetAll(int? userIataBranchId, bool isTravelAgent);

    /// <summary>
    /// Nullable result, so callers must handle a deal id with no row.
    /// </summary>
    Task<DealManagementRow?> GetById(long id);

    /// <summary>
    /// Create or update a deal. Runs the four gating checks BEFORE calling
    /// the SP — gating failure returns DidSave=false + GateError without
    /// touching the DB. After SP success, additionally triggers per-agency
    /// email + SMS notifications when SelectedAgencyIds is non-empty and
    /// scope is Agency.
    /// </summary>
    Task<DealSaveResult> Save(
        SaveDealManagementRequest req,
        string? userName,
        int? userIataBranchId,
        bool isSuperAdmin);

    /// <summary>
    /// Flip Status between 1 (active) and 2 (inactive). Default list call
    /// hides Status=2 — caller switches the tab to show them.
    /// </summary>
    Task<bool> ToggleActive(long id);

    /// <summary>Soft-delete (WasDeleted=1). Hidden from GetAll afterwards.</summary>
    Task<bool> Delete(long id);
}
