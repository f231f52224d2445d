/*
 * Builds and saves a grid of which suppliers are active on which sales channels for one property
 * type and branch. LoadGrid reads the channel list, the suppliers and the stored supplier–channel
 * pairs from the repository. It then crosses suppliers with channels and marks a cell active when
 * its pair is stored. Save reduces the posted grid to its ticked pairs and passes them to the
 * repository's SaveConfig, returning whatever count that gives.
 */
using Admin.DTO;
using Admin.Repository.SupplierActivation;
using Microsoft.Extensions.Logging;

namespace Admin.Services.SupplierActivation;

public class SupplierActivationService : ISupplierActivationService
{
    private readonly ISupplierActivationRepository _repository;

    public SupplierActivationService(ISupplierActivationRepository repository, ILogger<SupplierActivationService> logger)
    {
        _repository = repository;
    }

    public async Task<List<SalesChannelDTO>> GetSalesChannels()
        => await _repository.GetSalesChannels();

    public async Task<SupplierActivationGrid> LoadGrid(int propertyType, int branchId)
    {
        var grid = new SupplierActivationGrid
        {
            Channels = await _repository.GetSalesChannels()
        };

        // When either filter is zero or negative, the grid still has its channel columns but has
        // no rows, and the supplier and config queries are skipped.
        if (propertyType <= 0 || branchId <= 0)
            return grid;

        var suppliers = await _repository.GetSuppliers(propertyType, branchId);
        // Stored pairs go into a hash set that matches on the (HapId, ChanelID) value, so each
        // cell check is a set lookup. Pairs with a non-positive id are dropped and duplicates
        // collapse.
        var configLookup = (await _repository.GetConfigDetails(propertyType, branchId))
            .Where(c => c.HapId > 0 && c.ChanelID > 0)
            .ToHashSet(new ConfigKeyComparer());

        foreach (var s in suppliers)
        {
            var row = new SupplierActivationRowDTO { HapId = s.IntHapId, CredentialName = s.CredentialName };
            foreach (var ch in grid.Channels)
            {
                row.Chanels.Add(new SupplierActivationChannelDTO
                {
                    ChanelID = ch.SalesChanelID,
                    Chanel = ch.Chanel,
                    IsActive = configLookup.Contains(new SupplierChannelConfigEntry { HapId = s.IntHapId, ChanelID = ch.SalesChanelID })
                });
            }
            grid.Rows.Add(row);
        }

        return grid;
    }

    public async Task<int> Save(int propertyType, int branchId, IEnumerable<SupplierActivationRowInput> rows)
    {
        // Only ticked cells with positive ids are kept. For example, HapId 7 with cells {1 ticked,
        // 2 unticked, 0 ticked} yields only (7,1), so unticked cells never reach the repository.
        var checkedPairs = rows
            .SelectMany(r => r.Chanels.Where(c => c.IsActive && c.ChanelID > 0)
                .Select(c => new SupplierChannelMappingRow { HapId = r.HapId, ChanelID = c.ChanelID }))
            .Where(x => x.HapId > 0);

        return await _repository.SaveConfig(propertyType, branchId, checkedPairs);
    }

    /// <summary>
    /// Compares entries by HapId and ChanelID rather than by reference, so a freshly built entry in
    /// LoadGrid can match a stored one. A null on either side never matches.
    /// </summary>
    private sealed class ConfigKeyComparer : IEqualityComparer<SupplierChannelConfigEntry>
    {
        public bool Equals(SupplierChannelConfigEntry? x, SupplierChannelConfigEntry? y)
            => x is not null && y is not null && x.HapId == y.HapId && x.ChanelID == y.ChanelID;

        public int GetHashCode(SupplierChannelConfigEntry obj) => HashCode.Combine(obj.HapId, obj.ChanelID);
    }
}
