/*
 * Category list request by long id, with an ActiveOnly flag defaulting to false.
 */
namespace Admin.Models.Requests.SupplementServices;

public sealed class CategoryListRequest
{
    public long Id { get; set; }
    public bool ActiveOnly { get; set; }
}
