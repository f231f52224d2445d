/*
 * Settings list request with one optional free-text Search term, null when omitted.
 */
namespace Admin.Models.Requests.Configuration;

public sealed class SettingsListRequest
{
    public string? Search { get; set; }
}
