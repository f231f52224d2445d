/*
 * Supplier-to-sales-channel mappings for a property type and branch: a stored mapping row, and the
 * save request holding one item per supplier (HapId) with its channel flags.
 */
namespace Admin.DTO;

public class SupplierConfigurationRowDTO
{
    public int SalesChanelID { get; set; }
    public int HapId { get; set; }
    public bool IsActive { get; set; }
    public int PropertyType { get; set; }
    public int BranchId { get; set; }
}

public class SupplierConfigurationSaveRequest
{
    public int PropertyType { get; set; }
    public int BranchId { get; set; }
    public List<SupplierConfigurationItemDTO> Items { get; set; } = new();
}

public class SupplierConfigurationItemDTO
{
    public int HapId { get; set; }
    public List<SupplierConfigurationChannelDTO> Chanels { get; set; } = new();
}

public class SupplierConfigurationChannelDTO
{
    public int ChanelID { get; set; }
    public bool IsActive { get; set; }
}
