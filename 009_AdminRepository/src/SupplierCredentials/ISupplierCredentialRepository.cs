/*
 * Manages supplier credential groups identified by an int hap id. It lists them, reads their
 * key-value rows, allocates the next id, saves rows one at a time, links branches and toggles
 * status.
 */
using Admin.DTO;

namespace Admin.Repository.SupplierCredentials;

public interface ISupplierCredentialRepository
{
    Task<List<SupplierCredentialListItemDTO>> List(int apiId, int transactionTypeId, int hapId);

    Task<List<SupplierKeyValueRowDTO>> GetCredentialsByHapId(int hapId);

    Task<int> GetNextHapId();

    Task<int> SaveCredentialRow(SupplierKeyValueSaveDTO row, int active);

    /// <summary>
    /// Branches arrive as one string rather than a collection, so the caller must build that
    /// string.
    /// </summary>
    Task<int> SaveBranchHaps(int hapId, string branchesCsv);

    Task<int> ToggleStatus(int hapId);

    Task<List<SupplierPccOption>> GetPccs(int transactionTypeId, int apiId);
}
