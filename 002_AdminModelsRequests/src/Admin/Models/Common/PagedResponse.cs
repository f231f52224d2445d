/*
 * One page of a list: the items on the page, the page number and size, and the total count of
 * matches so the client can work out the number of pages.
 */
namespace Admin.Models.Common;

public sealed class PagedResponse<T>
{
    public List<T> Items { get; set; } = new();
    public int Page { get; set; }
    public int PageSize { get; set; }
    public int Total { get; set; }
}
