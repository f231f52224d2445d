/*
 * Identifies the setting to delete by both a configuration id and a key id.
 */
namespace Admin.Models.Requests.Configuration;

public sealed class DeleteSettingsRequest
{
    public int IdConfiguration { get; set; }
    public int IdKey { get; set; }
}
