/*
 * Reads and writes supplier airport and route rules through one stored procedure,
 * UpdateSupplierAirports, whose Flag parameter picks the operation. Each public method opens its
 * own connection from the injected factory, fills all nine parameters and runs the procedure;
 * parameters an operation does not use get empty strings, zero or false. List and GetById read
 * rows as dynamic dictionaries and turn them into DTOs through the shared Map helper, while Save
 * and Delete use the affected-row count. Every method catches any exception, logs a warning and
 * returns an empty list, null, zero or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SupplierAirPortManagement;

public class SupplierAirPortManagementRepository : ISupplierAirPortManagementRepository
{
    /// <summary>
    /// Factory that supplies a fresh connection for each call, so no connection is shared between
    /// methods.
    /// </summary>
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SupplierAirPortManagementRepository> _logger;

    public SupplierAirPortManagementRepository(
        IDbConnectionFactory cf,
        ILogger<SupplierAirPortManagementRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<SupplierAirPortItemDTO>> List()
    {
        try
        {
            // The using declaration disposes the connection when the try block exits, on success
            // or on exception.
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // The procedure always takes the full parameter set, so even a plain listing passes
            // neutral values for every field.
            p.Add("@Flag",                    1);
            p.Add("@Id",                      0L);
            p.Add("@ApiId",                   0);
            p.Add("@SupplierAirportsList",    string.Empty, DbType.String);
            p.Add("@SupplierAirportsRoute",   string.Empty, DbType.String);
            p.Add("@CabinClass",              string.Empty, DbType.String);
            p.Add("@IsActive",                false);
            p.Add("@IsAirportsList",          false);
            p.Add("@IsOnline",                false);

            var rows = await conn.QueryAsync(
                "UpdateSupplierAirports",
                p,
                commandType: CommandType.StoredProcedure);

            // Dapper's dynamic rows can be read as string-keyed dictionaries, which lets Map look
            // up columns by name.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "UpdateSupplierAirports (list) failed");
            return new List<SupplierAirPortItemDTO>();
        }
    }

    public async Task<SupplierAirPortItemDTO?> GetById(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag",                     3);
            p.Add("@Id",                       id);
            p.Add("@ApiId",                    0);
            p.Add("@SupplierAirportsList",     string.Empty, DbType.String);
            p.Add("@SupplierAirportsRoute",    string.Empty, DbType.String);
            p.Add("@CabinClass",               string.Empty, DbType.String);
            p.Add("@IsActive",                 false);
            p.Add("@IsAirportsList",           false);
            p.Add("@IsOnline",                 false);

            var rows = await conn.QueryAsync(
                "UpdateSupplierAirports",
                p,
                commandType: CommandType.StoredProcedure);

            // Gives the first mapped row, or null when the procedure returns no rows for this id.
            return rows.Cast<IDictionary<string, object>>().Select(Map).FirstOrDefault();
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "UpdateSupplierAirports (byId) failed for Id={Id}", id);
            return null;
        }
    }

    public async Task<int> Save(SupplierAirPortSaveRequest req)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            // A zero ID sends Flag 0 and any other ID sends Flag 4, so one method serves both new
            // and existing rules; for example, ID 57 sends Flag 4.
            p.Add("@Flag",                  req.SupplierAirPortID == 0 ? 0 : 4);
            p.Add("@Id",                    req.SupplierAirPortID);
            p.Add("@ApiId",                 req.ApiId);
            // Only one of list or route is sent, and the other is blanked: with IsAirportsList
            // true the list goes through and the route is empty, and with it false the reverse
            // happens. A null value becomes an empty string.
            p.Add("@SupplierAirportsList",  req.IsAirportsList ? req.SupplierAirportsList ?? string.Empty : string.Empty, DbType.String);
            p.Add("@SupplierAirportsRoute", req.IsAirportsList ? string.Empty : req.SupplierAirportsRoute ?? string.Empty, DbType.String);
            // A missing cabin class is saved as "All".
            p.Add("@CabinClass",            req.CabinClass ?? "All", DbType.String);
            p.Add("@IsActive",              req.IsActive);
            p.Add("@IsAirportsList",        req.IsAirportsList);
            p.Add("@IsOnline",              req.IsOnline);

            // Returns the affected-row count; a failure also yields 0, so callers see no
            // difference between a failure and a call that changed nothing.
            return await conn.ExecuteAsync(
                "UpdateSupplierAirports",
                p,
                commandType: CommandType.StoredProcedure);
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "UpdateSupplierAirports (save) failed");
            return 0;
        }
    }

    public async Task<bool> Delete(long id)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@Flag",                     2);
            p.Add("@Id",                       id);
            p.Add("@ApiId",                    0);
            p.Add("@SupplierAirportsList",     string.Empty, DbType.String);
            p.Add("@SupplierAirportsRoute",    string.Empty, DbType.String);
            p.Add("@CabinClass",               string.Empty, DbType.String);
            p.Add("@IsActive",                 false);
            p.Add("@IsAirportsList",           false);
            p.Add("@IsOnline",                 false);

            var rows = await conn.ExecuteAsync(
                "UpdateSupplierAirports",
                p,
                commandType: CommandType.StoredProcedure);
            // True only when the procedure reports at least one affected row.
            return rows > 0;
        }
        catch (Exception e)
        {
            _logger.LogWarning(e, "UpdateSupplierAirports (delete) failed for Id={Id}", id);
            return false;
        }
    }

    /// <summary>
    /// Shared by List and GetById. The airport list is read from SupplierAirportsList and falls
    /// back to the SupplierAirports column when the first lookup gives null.
    /// </summary>
    private static SupplierAirPortItemDTO Map(IDictionary<string, object> d) => new()
    {
        SupplierAirPortID        = RowAccess.GetLong(d, "Id"),
        ApiId                    = RowAccess.GetInt(d, "ApiId"),
        APIName                  = RowAccess.GetString(d, "APIName"),
        SupplierAirportsList     = RowAccess.GetString(d, "SupplierAirportsList")
                                   ?? RowAccess.GetString(d, "SupplierAirports"),
        SupplierAirportsRoute    = RowAccess.GetString(d, "SupplierAirportsRoute"),
        CabinClass               = RowAccess.GetString(d, "CabinClass"),
        IsAirportsList           = RowAccess.GetBool(d, "IsAirportsList"),
        IsOnline                 = RowAccess.GetBool(d, "IsOnline"),
        IsActive                 = RowAccess.GetBool(d, "IsActive"),
    };
}
