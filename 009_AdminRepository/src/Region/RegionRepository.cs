/*
 * Reads, saves and deletes or disables package regions through stored procedures, using a new
 * connection from the injected factory for each call. Unlike the tour guide repository, it catches
 * nothing, so database exceptions reach the caller.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;

namespace Admin.Repository.Region;

/// <summary>
/// Repository layer for Region management
/// </summary>
public class RegionRepository : IRegionRepository
{
    private readonly IDbConnectionFactory _connectionFactory;

    public RegionRepository(IDbConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    /// <summary>
    /// Retrieves all Regions
    /// </summary>
    public async Task<List<RegionNameDTO>> GetRegions(long regionId = 0)
    {
        using var conn = _connectionFactory.Create();
        // The default regionId 0 is passed as RegionNameID, and result columns are mapped onto
        // RegionNameDTO properties by name.
        var result = await conn.QueryAsync<RegionNameDTO>(
            "GetStaticPackageRegions",
            new { RegionNameID = regionId },
            commandType: CommandType.StoredProcedure
        );
        return result.ToList();
    }

    /// <summary>
    /// Saves or updates a Region
    /// </summary>
    public async Task<int> SaveRegion(RegionNameDTO region)
    {
        using var conn = _connectionFactory.Create();
        // Returns the affected row count reported for the procedure, not the id of the saved
        // region.
        return await conn.ExecuteAsync(
            "SaveStaticPackageRegions",
            new
            {
                RegionID = region.RegionID,
                RegionName = region.RegionName,
                ArabicName = region.ArabicName,
                ImageUrl = region.ImageUrl
            },
            commandType: CommandType.StoredProcedure
        );
    }

    /// <summary>
    /// Deletes or disables a Region
    /// </summary>
    public async Task<bool> DeleteRegion(long regionId, bool isOnlyDisable)
    {
        using var conn = _connectionFactory.Create();
        var result = await conn.ExecuteAsync(
            "DeleteStaticPackageRegions",
            new
            {
                RegionId = regionId,
                isOnlyDisable = isOnlyDisable
            },
            commandType: CommandType.StoredProcedure
        );
        // Any positive affected count counts as success; zero rows gives false.
        return result > 0;
    }
}
