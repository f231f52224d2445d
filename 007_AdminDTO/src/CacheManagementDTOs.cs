/*
 * Cache settings for a branch and agency: the header with its L1/L2 switches and active flag, and
 * the per-supplier timeout rows (in minutes) of each cache layer.
 */
namespace Admin.DTO;

public class CacheManagementDTO
{
    public int CacheManagementId { get; set; }
    public bool IsActive { get; set; }
    public int IATABranchId { get; set; }
    public string? BranchName { get; set; }
    public int AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public bool IsL1CacheEnabled { get; set; }
    public bool IsL2CacheEnabled { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? CreatedOn { get; set; }
    public List<CacheSupplierTimeoutDTO>? L1CacheSuppliers { get; set; }
    public List<CacheSupplierTimeoutDTO>? L2CacheSuppliers { get; set; }
}

public class CacheSupplierTimeoutDTO
{
    public int CacheManagementId { get; set; }
    public int SupplierId { get; set; }
    public int CacheTimeOut { get; set; }
}
