/*
 * Identifies the key to delete. Key defaults to empty and carries no validation.
 */
namespace Admin.Models.Requests.KeyManagement;

public sealed class DeleteKeyManagementRequest
{
    public string Key { get; set; } = string.Empty;
}
