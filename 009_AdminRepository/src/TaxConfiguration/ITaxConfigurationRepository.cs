/*
 * Lists tax configuration rows filtered by branch, agency, transaction type, sub-property and an
 * optional country. Fetches one by id, saves with a disable switch and deletes by id.
 */
using Admin.DTO;

namespace Admin.Repository.TaxConfiguration;

public interface ITaxConfigurationRepository
{
    Task<List<TaxConfigurationRow>> GetList(
        int iataBranchId,
        int agencyId,
        int transactionTypeId,
        int subPropertyId,
        string? country);

    Task<TaxConfigurationRow> GetById(int taxId);

    Task<int> Save(SaveTaxConfigurationRequest req, string userName, bool isToggleOnly);

    Task<int> Delete(int taxId);
}
