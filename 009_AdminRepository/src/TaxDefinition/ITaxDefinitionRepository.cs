/*
 * Reads all tax definitions or one by long id, and saves or deletes one, passing the acting user
 * name to both writes.
 */
using Admin.DTO;

namespace Admin.Repository.TaxDefinition;

public interface ITaxDefinitionRepository
{
    Task<List<TaxDefinitionRow>> GetAll();
    Task<TaxDefinitionRow> GetById(long id);
    Task<long> Save(SaveTaxDefinitionRequest req, string userName);
    Task<int> Delete(long id, string userName);
}
