/*
 * Reads and saves the site-wide settings row through two stored procedures, each on its own
 * short-lived connection. Get maps the first row of the first result set onto the settings DTO by
 * column name. Save sends the DTO's flags plus two fixed parameters. Failures are logged and
 * reported as null or false rather than thrown.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.GeneralSettings;

public class GeneralSettingsRepository : IGeneralSettingsRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<GeneralSettingsRepository> _logger;

    public GeneralSettingsRepository(IDbConnectionFactory cf, ILogger<GeneralSettingsRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<GeneralSettingsDTO?> Get()
    {
        try
        {
            using var conn = _cf.Create();

            // Only the first result set of SelectGeneralSettings is read.
            IDictionary<string, object?>? row;
            using (var grid = await conn.QueryMultipleAsync("SelectGeneralSettings", commandType: CommandType.StoredProcedure))
            {
                // The grid is disposed before mapping, so the row is taken out first;
                // FirstOrDefault leaves row null when the set is empty.
                row = (await grid.ReadAsync()).Cast<IDictionary<string, object?>>().FirstOrDefault();
            }

            // No row gives a default DTO while an exception gives null, so callers can tell
            // missing settings from a failed read.
            if (row == null)
            {
                return new GeneralSettingsDTO();
            }

            return new GeneralSettingsDTO
            {
                IsServiceChargeHighlighted = RowAccess.GetBool(row, "HighlightServiceCharge"),
                IsDealFlightsOnly = RowAccess.GetBool(row, "ShowDealFlightsOnly"),
                AllowedMetaSearch = RowAccess.GetString(row, "AllowedMetaSearch"),
                ShowTicketTotalAmount = RowAccess.GetBool(row, "ShowTicketTotalAmount"),
                HideAllDiscounts = RowAccess.GetBool(row, "HideAllDiscounts"),
            };
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectGeneralSettings failed");
            return null;
        }
    }

    public async Task<bool> Save(GeneralSettingsSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@isServiceChargeHighlighted", req.IsServiceChargeHighlighted, DbType.Boolean);
            p.Add("@IsDealFlightsOnly", req.IsDealFlightsOnly, DbType.Boolean);
            // A null AllowedMetaSearch is sent as an empty string.
            p.Add("@AllowedMetaSearch", req.AllowedMetaSearch ?? string.Empty, DbType.String);
            // @flag is always false and @MetaAllowedApis always null, whatever the request holds.
            p.Add("@flag", false, DbType.Boolean);
            p.Add("@ShowTicketTotalAmount", req.ShowTicketTotalAmount, DbType.Boolean);
            p.Add("@HideAllDiscounts", req.HideAllDiscounts, DbType.Boolean);
            p.Add("@MetaAllowedApis", null, DbType.String);
            var rows = await conn.ExecuteAsync("UpdateGeneralSettings", p, commandType: CommandType.StoredProcedure);
            // Zero affected rows still counts as success; only a negative count or an exception
            // gives false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateGeneralSettings failed");
            return false;
        }
    }
}
