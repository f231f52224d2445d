/*
 * String-keyed value store contract: a list with an optional filter, load by key, a save that
 * returns a non-null item, and a delete that returns an int.
 */
using Admin.DTO;

namespace Admin.Repository.KeyManagement;

public interface IKeyManagementRepository
{
    Task<List<KeyValueItemDTO>> List(string? filter);
    Task<KeyValueItemDTO?> GetByKey(string key);
    Task<KeyValueItemDTO> Save(string key, string value);
    Task<int> Delete(string key);
}

/// <summary>
/// Resolves the filesystem path to the Key Management XML file. Implementation is
/// supplied by the host application.
/// </summary>
public interface IKeyManagementStorageOptions
{
    string XmlPath { get; }
}
