/*
 * Records agency top-up payments and approves them; both Save and Approve carry the approving
 * user's name.
 */
using Admin.DTO;

namespace Admin.Repository.AgencyTopup;

public interface IAgencyTopupRepository
{
    Task<int> Save(AgencyTopupSaveRequest req, string approvedBy);
    /// <summary>
    /// Agencies come as one CSV string, and the list is filtered by status and a from/to date pair.
    /// </summary>
    Task<List<AgencyTopupListItem>> List(string agencyCsv, int status, DateTime fromDate, DateTime toDate);
    Task<AgencyTopupListItem?> GetById(long bankPaymentId);
    Task<int> Approve(AgencyTopupApprovalRequest req, string approvedBy);
}
