/*
 * Types-by-category request; unlike the sibling list requests, its ActiveOnly defaults to true.
 */
namespace Admin.Models.Requests.SupplementServices;

public sealed class TypesByCategoryRequest
{
    public long CategoryId { get; set; }
    public bool ActiveOnly { get; set; } = true;
}
