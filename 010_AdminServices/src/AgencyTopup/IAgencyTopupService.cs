using Admin.DTO;

namespace Admin.Services.AgencyTopup;

/// <summary>
/// Pending Agency Top Up / Credit Request / Offline Transfer for the DORSARIO v12
/// Admin Panel.
///
/// Three payment methods share the underlying stored procedures via two
/// flag columns:
///   - PG           : IsOnlinePayment=0, IsOfflineTransfer=0
///   - Credit Card  : IsOnlinePayment=0, IsOfflineTransfer=0   (v9 had no
///                    distinct marker; admins tag in Remarks → v12 adds
///                    IsCreditCardPayment marker)
///   - Offline      : IsOfflineTransfer=1
///
/// Two main flows:
///   1. Save (create) — agency user submits a top-up request. SP routes
///      internally on Bank_Payment_Id (0 = ssp_Bank_Payment_Create,
///      &gt;0 = ssp_Bank_Payment_EDIT). Credit Card flag persisted via the
///      Credit_Card_Flag param.
///      Spawns a Task notification to IATA Admin on success.
///
///   2. Approve (Finance Admin only) — routes by the request's existing
///      Status:
///        Status=1 (Pending) → Approve = sspbankpaymentaccepted
///                             IsApproved=N → Reject = sspbankpaymentdeleteFromSlblabamIR
///        Status=5 (Escalated) → EscalateApprove = sspescalatetransaction
///                                IsApproved=N → Reject = sspbankpaymentdeleteFromSlblabamIR
///      Both branches fire a email/Portal notification to Finance Admins
///      on Approve success.
///
/// Authorization:
///   - Save: open to authenticated agency users + Finance Admin (no role gate)
///   - Approve: requires IsFinancialOperation=true (403 otherwise)
/// </summary>
public interface IAgencyTopupService
{
    /// <summary>
    /// Create or update a top-up/credit/offline transfer row.
    /// bankPaymentId=0 → create (default status 20). bankPaymentId&gt;0 → edit.
    /// Returns SavedBankPaymentId populated after Create — needed by the
    /// caller to build the file-upload path for offline transfers.
    /// In Edit mode, SavedBankPaymentId is null (caller already has it).
    /// </summary>
    Task<AgencyTopupSaveResult> Save(AgencyTopupSaveRequest req, long currentUserId, string userName);

    /// <summary>
    /// List top-up requests filtered by status / method / date range.
    /// Sub-agencies supply comma-separated AgencyID list and IsIataBranch=false;
    /// main agency/admin pass an empty AgencyID — SP falls through to the
    /// full tenant view.
    /// </summary>
    Task<List<AgencyTopupListItem>> List(
        string agencyCsv,
        int status,
        DateTime fromDate,
        DateTime toDate);

    /// <summary>
    /// Get a single top-up row by primary key for the edit drawer.
    /// Uses the existing get_bank_payment_list_for_dmc SP filtered to the
    /// given BankPaymentId — avoids a new SP while matching v12 behaviour.
    /// </summary>
    Task<AgencyTopupListItem?> GetById(long bankPaymentId);

    /// <summary>
    /// Finance Admin action: approve (Status=1 or 5) or reject (IsApproved=N)
    /// a pending top-up. Requires the caller to have IsFinancialOperation=true
    /// on their X-Admin-UserGroups header — endpoint enforces this attribute;
    /// the service double-checks defensively.
    /// </summary>
    Task<AgencyTopupSaveResult> Approve(AgencyTopupApprovalRequest req, long currentUserId, string userName);
}
