/*
 * Lists the long markup ids to toggle; the list starts empty rather than null.
 */
namespace Admin.Models.Requests.SupplierMarkup;

public sealed class ToggleSupplierMarkupRequest
{
    public List<long> MarkupIds { get; set; } = [];
}
