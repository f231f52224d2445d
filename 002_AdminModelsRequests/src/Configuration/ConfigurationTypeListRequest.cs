/*
 * List filter whose non-nullable OnlyActive defaults to false when omitted.
 */
namespace Admin.Models.Requests.Configuration;

public sealed class ConfigurationTypeListRequest
{
    public bool OnlyActive { get; set; }
}
