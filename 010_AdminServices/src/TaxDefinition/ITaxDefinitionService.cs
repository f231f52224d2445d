/*
 * Declares list, read, save and delete for tax definitions, and each write carries both the user
 * id and the user name.
 */
using Admin.DTO;

namespace Admin.Services.TaxDefinition;

public interface ITaxDefinitionService
{
    Task<List<TaxDefinitionRow>> GetAll(long currentUserId);
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TaxDefinitionRow?> GetById(long id);
    Task<TaxDefinitionSaveResult> Save(SaveTaxDefinitionRequest req, long currentUserId, string userName);
    Task<bool> Delete(long id, long currentUserId, string userName);
}
