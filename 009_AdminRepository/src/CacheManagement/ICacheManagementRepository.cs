/*
 * Maintains cache management headers and their supplier-timeout child rows. Headers and child rows
 * are written by separate calls, so saving both takes two calls.
 */
using Admin.DTO;

namespace Admin.Repository.CacheManagement;

public interface ICacheManagementRepository
{
    Task<List<CacheManagementDTO>> List();
    Task<CacheManagementDTO?> GetById(long cacheManagementId);

    /// <summary>Insert (id=0) or update (id&gt;0) into Tbl_Cache_Management.</summary>
    Task<long> SaveHeader(CacheManagementDTO dto, bool isDisable);

    /// <summary>Insert child row into Tbl_Cache_SupplierTimeout_Management_L1 or L2.</summary>
    Task<int> InsertSupplierTimeout(CacheSupplierTimeoutDTO dto, bool isFirst, bool isL1);
}
