/*
 * Reads the sales channel list and the saved channel-to-HapId mappings for one property type and
 * branch, and replaces those mappings as a unit. The read methods catch every exception and return
 * an empty list, while SaveMappings deletes the scope's existing rows and inserts the new ones
 * inside one transaction, returning false if any step fails.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SupplierConfiguration;

public class SupplierConfigurationRepository : ISupplierConfigurationRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SupplierConfigurationRepository> _logger;

    public SupplierConfigurationRepository(
        IDbConnectionFactory cf,
        ILogger<SupplierConfigurationRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<SalesChannelDTO>> GetSalesChannels()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = (await conn.QueryAsync(
                "GetSalesChanels",
                commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>();

            // IsActive is read with GetBool here, whereas the saved mappings below use GetBoolOr
            // with true as the fallback.
            return rows.Select(d => new SalesChannelDTO
            {
                SalesChanelID = RowAccess.GetInt(d, "SalesChanelID"),
                Chanel = RowAccess.GetString(d, "Chanel"),
                IsActive = RowAccess.GetBool(d, "IsActive"),
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetSalesChanels failed");
            return new List<SalesChannelDTO>();
        }
    }

    public async Task<List<SupplierConfigurationRowDTO>> GetSavedMappings(int propertyType, int branchId)
    {
        try
        {
            using var conn = _cf.Create();
            var parameters = new DynamicParameters();
            parameters.Add("@PropertyType", propertyType, DbType.Int32);
            parameters.Add("@BranchId", branchId, DbType.Int32);
            var rows = (await conn.QueryAsync(
                "GetSalesChanelConfigurationDetails",
                parameters,
                commandType: CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>();

            return rows.Select(d => new SupplierConfigurationRowDTO
            {
                SalesChanelID = RowAccess.GetInt(d, "SalesChanelID"),
                HapId = RowAccess.GetInt(d, "HapId"),
                IsActive = RowAccess.GetBoolOr(d, "IsActive", true),
                PropertyType = RowAccess.GetInt(d, "PropertyType"),
                BranchId = RowAccess.GetInt(d, "BranchId"),
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetSalesChanelConfigurationDetails failed for Property={P}, Branch={B}",
                propertyType, branchId);
            return new List<SupplierConfigurationRowDTO>();
        }
    }

    /// <summary>
    /// Delete and insert share one transaction, so the whole PropertyType and BranchId scope is
    /// replaced; if the insert fails the delete is rolled back and the old mappings remain.
    /// </summary>
    public async Task<bool> SaveMappings(SupplierConfigurationSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection.
            await conn.OpenAsync();

            using var tx = conn.BeginTransaction();
            try
            {
                var deleteParameters = new DynamicParameters();
                deleteParameters.Add("@PropertyType", req.PropertyType, DbType.Int32);
                deleteParameters.Add("@BranchId", req.BranchId, DbType.Int32);
                await conn.ExecuteAsync(
                    "DeleteSalesChanelMappingByScope",
                    deleteParameters,
                    transaction: tx,
                    commandType: CommandType.StoredProcedure);

                // The columns are sent by position as rows of the table type
                // dbo.SalesChanelMappingList, so their order and types must stay in step with it.
                var table = new DataTable();
                table.Columns.Add("ChanelID", typeof(int));
                table.Columns.Add("HapId", typeof(int));
                table.Columns.Add("IsActive", typeof(bool));

                foreach (var item in req.Items)
                {
                    // Only active channels are written, so IsActive is always true here and an
                    // inactive mapping exists only as a missing row; HapId 12 with channel 3
                    // active and channel 4 inactive yields the single row (3, 12, true).
                    foreach (var chan in item.Chanels.Where(c => c.IsActive))
                    {
                        table.Rows.Add(chan.ChanelID, item.HapId, chan.IsActive);
                    }
                }

                // With no active channels the insert is skipped but the delete still commits,
                // leaving the scope with no mappings.
                if (table.Rows.Count > 0)
                {
                    var insertParameters = new DynamicParameters();
                    insertParameters.Add("@PropertyType", req.PropertyType, DbType.Int32);
                    insertParameters.Add("@BranchId", req.BranchId, DbType.Int32);
                    insertParameters.Add("@rows", table.AsTableValuedParameter("dbo.SalesChanelMappingList"));
                    await conn.ExecuteAsync(
                        "InsertSalesChanelMappings",
                        insertParameters,
                        transaction: tx,
                        commandType: CommandType.StoredProcedure);
                }

                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "SaveMappings rollback");
                // If Rollback itself throws, the outer catch logs it and still returns false.
                tx.Rollback();
                return false;
            }
        }
        catch (Exception ex)
        {
            // This outer catch covers failures before the transaction exists, such as opening the
            // connection or beginning the transaction.
            _logger.LogWarning(ex, "SaveMappings failed for Property={P}, Branch={B}",
                req.PropertyType, req.BranchId);
            return false;
        }
    }
}
