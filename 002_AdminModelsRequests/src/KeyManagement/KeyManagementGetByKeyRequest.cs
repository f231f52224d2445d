/*
 * Names one key to fetch, defaulting to an empty string rather than null.
 */
namespace Admin.Models.Requests.KeyManagement;

public sealed class KeyManagementGetByKeyRequest
{
    public string Key { get; set; } = string.Empty;
}
