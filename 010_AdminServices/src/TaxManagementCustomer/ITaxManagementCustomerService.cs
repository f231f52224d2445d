/*
 * Declares tax-customer CRUD; listing is filtered by an int taxType and the caller's id, and
 * writes carry the user id and name.
 */
using Admin.DTO;

namespace Admin.Services.TaxManagementCustomer;

public interface ITaxManagementCustomerService
{
    Task<List<TaxManagementCustomerRow>> GetAll(int taxType, long currentUserId);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TaxManagementCustomerRow?> GetById(long id);
    Task<TaxCustomerSaveResult> Save(SaveTaxManagementCustomerRequest req, long currentUserId, string userName);
    Task<bool> Delete(long id, long currentUserId, string userName);
}
