/*
 * Mapping lookup keyed by property type and branch id, both unchecked integers.
 */
namespace Admin.Models.Requests.SupplierConfiguration;

public sealed class MappingsRequest
{
    public int PropertyType { get; set; }
    public int BranchId { get; set; }
}
