/*
 * Three integer filters, for API type, property and HapId, each zero when omitted.
 */
namespace Admin.Models.Requests.ApiManagement;

public sealed class ListApiManagementRequest
{
    public int ApiTypeId { get; set; }
    public int PropertyId { get; set; }
    public int HapId { get; set; }
}
