/*
 * Contract for general markups. The list read takes mode, branch, agency, API, transaction type
 * and name filters plus the caller's branch, travel agent flag and company, with an optional
 * agency list that defaults to null. Save is given the user name, branch and super-admin flag.
 */
using Admin.DTO;

namespace Admin.Services.GeneralMarkup;

public interface IGeneralMarkupService
{
    Task<List<GeneralMarkupListRow>> GetList(int mode, int iataBranchId, int agencyId, int apiId, int transactionTypeId, string filterName, int? userIataBranchId, bool isTravelAgent, int companyId, IReadOnlyList<int>? agencyFilter = null);
    Task<GeneralMarkupDetail?> GetById(long markupId);
    Task<MarkupSaveResult> Save(SaveGeneralMarkupRequest req, string userName, int? userIataBranchId, bool isSuperAdmin);
    Task<bool> ToggleActive(long markupId);
    Task<bool> Delete(long markupId);
}
