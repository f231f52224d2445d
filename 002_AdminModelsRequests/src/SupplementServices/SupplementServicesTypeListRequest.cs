/*
 * Type list request by long id, with ActiveOnly defaulting to false.
 */
namespace Admin.Models.Requests.SupplementServices;

public sealed class SupplementServicesTypeListRequest
{
    public long Id { get; set; }
    public bool ActiveOnly { get; set; }
}
