/*
 * Key and optional value to save, with no validation attributes on either.
 */
namespace Admin.Models.Requests.KeyManagement;

public sealed class SaveKeyManagementRequest
{
    public string Key { get; set; } = string.Empty;
    public string? Value { get; set; }
}
