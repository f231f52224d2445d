/*
 * An options object whose file path is set only at initialization and defaults to empty.
 */
namespace Admin.Repository.KeyManagement;

/// <summary>
/// The storage-side contract for the key/value store: the path of its XML file.
/// </summary>
public sealed class KeyManagementStorageOptions : IKeyManagementStorageOptions
{
    public string XmlPath { get; init; } = string.Empty;
}
