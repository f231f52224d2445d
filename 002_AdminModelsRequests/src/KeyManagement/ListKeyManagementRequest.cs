/*
 * List request with an optional, unvalidated Filter string that may be null.
 */
namespace Admin.Models.Requests.KeyManagement;

public sealed class ListKeyManagementRequest
{
    public string? Filter { get; set; }
}
