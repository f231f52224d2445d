/*
 * General markup contract: a list filtered by mode, agency, branch, API, transaction type, name
 * and company, load and save by long id, setting active state to a given value, and delete.
 */
using Admin.DTO;

namespace Admin.Repository.GeneralMarkup;

public interface IGeneralMarkupRepository
{
    Task<List<GeneralMarkupListRow>> GetList(
        int mode,
        int agencyId,
        int iataBranchId,
        int apiId,
        int transactionTypeId,
        string filterName,
        int companyId);

    Task<GeneralMarkupDetail?> GetById(long markupId);
    Task<long> Save(SaveGeneralMarkupRequest req, string userName);
    Task<int> ToggleActive(long markupId, bool nextValue);
    Task<int> Delete(long markupId);
}
