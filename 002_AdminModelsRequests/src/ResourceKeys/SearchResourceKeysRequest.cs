/*
 * Search filter taking optional key and value text, both nullable and unvalidated.
 */
namespace Admin.Models.Requests.ResourceKeys;

public sealed class SearchResourceKeysRequest
{
    public string? Key { get; set; }

    public string? Value { get; set; }
}
