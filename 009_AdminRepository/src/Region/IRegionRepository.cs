/*
 * Contract for regions: list with an optional region id that defaults to zero, save a region, and
 * delete with a disableOnly flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.Region;

public interface IRegionRepository
{
    Task<List<RegionNameDTO>> GetRegions(long regionId = 0);
    Task<int> SaveRegion(RegionNameDTO region);
    Task<bool> DeleteRegion(long regionId, bool disableOnly);
}
