/*
 * Reads customer tax records, narrowed in GetAll by an int tax type, fetches one by long id, and
 * saves or deletes with the acting user name.
 */
using Admin.DTO;

namespace Admin.Repository.TaxManagementCustomer;

public interface ITaxManagementCustomerRepository
{
    Task<List<TaxManagementCustomerRow>> GetAll(int taxType);
    Task<TaxManagementCustomerRow> GetById(long id);
    Task<long> Save(SaveTaxManagementCustomerRequest req, string userName);
    Task<int> Delete(long id, string userName);
}
