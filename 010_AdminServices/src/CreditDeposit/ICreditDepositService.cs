using Admin.DTO;

namespace Admin.Services.CreditDeposit;

/// <summary>
/// Credit Deposit (Virtual Credit) for the DORSARIO v12 Admin Panel.
///
/// Differs from <see cref="Admin.Services.AgencyTopup.IAgencyTopupService"/>:
///   - No Credit Card / Offline Transfer / Approve / list — single Save action
///     written via ssp_B2B_Virtual_Credit_CreateORUpdate.
///   - No currency selector — SP is hardcoded to BHD off M_Currency_Main.
///   - Auto-title: "Credit Deposit " + DateTime.Now.
/// </summary>
public interface ICreditDepositService
{
    /// <summary>
    /// Create or edit a virtual-credit deposit row.
    /// VirtualCreditID=0 → INSERT (default status 1 = Pending).
    /// VirtualCreditID&gt;0 → UPDATE the existing row.
    /// Returns VirtualCreditID populated after Create — needed by the caller
    /// to build the file-upload path for offline transfers.
    /// </summary>
    Task<CreditDepositSaveResult> Save(CreditDepositSaveRequest req, string userName);
}
