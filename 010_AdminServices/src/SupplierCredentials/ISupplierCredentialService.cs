using Admin.DTO;

namespace Admin.Services.SupplierCredentials;

/// <summary>
/// Supplier-credentials CRUD + the small reference-data helpers the modal
/// needs (endpoint keys, PCCs).
/// </summary>
public interface ISupplierCredentialService
{
    /// <summary>
    /// Returns the endpoint keys configured for this API.
    /// </summary>
    List<SupplierApiKeyOption> GetKeys(int apiId);

    /// <summary>Returns PCCs configured for this API + transaction type.</summary>
    Task<List<SupplierPccOption>> GetPccs(int transactionTypeId, int apiId);

    /// <summary>Lists credential rows for a given API/transaction-type combo.</summary>
    Task<List<SupplierCredentialListItemDTO>> List(int apiId, int transactionTypeId, int hapId);

    /// <summary>Reads one row for edit.</summary>
    Task<SupplierCredentialDetailDTO> GetByHapId(int hapId);

    /// <summary>
    /// Upsert a credential row.
    /// </summary>
    Task<SupplierCredentialSaveResult> Save(SupplierCredentialSaveInputs input);

    /// <summary>Toggle the active status of one row.</summary>
    Task<int> ToggleStatus(int hapId);
}

/// <summary>
/// Source of endpoint keys per API.
/// </summary>
public interface ISupplierKeysSource
{
    /// <summary>Returns the keys per ApiID.</summary>
    Dictionary<int, List<SupplierApiKeyOption>> Load();
}
