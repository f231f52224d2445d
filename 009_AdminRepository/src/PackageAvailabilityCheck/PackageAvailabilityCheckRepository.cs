/*
 * Reads inventory package data: a lookup list of packages, and availability rows for one package
 * over given dates, rooms and guests. Each method opens a short-lived connection and runs a stored
 * procedure through untyped Dapper queries. It reads each row as a column-name dictionary and maps
 * it to a DTO with RowAccess helpers. Names fall back from the full-name column to the short-name
 * column when the first gives null. Every exception is logged as a warning and swallowed, so
 * callers see an empty list either way.
 */
using System.Collections.Generic;
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.PackageAvailabilityCheck;

/// <summary>
/// Dapper calls to the GetInventoryPackagesLookup and GetIPackageAvailability stored procedures.
/// </summary>
public class PackageAvailabilityCheckRepository : IPackageAvailabilityCheckRepository
{
    private readonly IDbConnectionFactory _connectionFactory;
    private readonly ILogger<PackageAvailabilityCheckRepository> _logger;

    public PackageAvailabilityCheckRepository(IDbConnectionFactory cf, ILogger<PackageAvailabilityCheckRepository> logger)
    {
        _connectionFactory = cf;
        _logger = logger;
    }

    public async Task<List<PackageAvailabilityRowDTO>> Check(PackageAvailabilityCheckRequest req)
    {
        // Any failure of the stored procedure is logged and converted into an empty result.
        try
        {
            // The connection is created inside the try, so a factory or open failure also ends in
            // an empty list.
            using var conn = _connectionFactory.Create();
            var parameters = new DynamicParameters();
            // Request values are passed unchanged; no check is made here that dates are ordered or
            // counts are positive.
            parameters.Add("@IPackageId", req.PackageId, dbType: DbType.Int64);
            parameters.Add("@SearchFromDate", req.SearchFromDate, dbType: DbType.DateTime);
            parameters.Add("@SearchToDate", req.SearchToDate, dbType: DbType.DateTime);
            parameters.Add("@SearchSalesDate", req.SearchSalesDate, dbType: DbType.DateTime);
            parameters.Add("@RoomCount", req.RoomCount, dbType: DbType.Int32);
            parameters.Add("@AdultCount", req.AdultCount, dbType: DbType.Int32);
            parameters.Add("@ChildCount", req.ChildCount, dbType: DbType.Int32);

            // Non-generic QueryAsync returns Dapper's dynamic rows, which implement
            // IDictionary<string, object>; the Cast on the next line relies on that.
            var rows = await conn.QueryAsync(
                "GetIPackageAvailability",
                parameters,
                commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object?>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            // Only PackageId is logged, as a structured property, not the whole request.
            _logger.LogWarning(ex,
                "GetIPackageAvailability failed for PackageId={Id}", req.PackageId);
            return new List<PackageAvailabilityRowDTO>();
        }
    }

    public async Task<List<PackageLookupItemDTO>> ListPackages()
    {
        try
        {
            using var conn = _connectionFactory.Create();
            var rows = await conn.QueryAsync(
                "GetInventoryPackagesLookup",
                commandType: CommandType.StoredProcedure);
            // Uses the same full-name-then-short-name fallback as Map, with no other columns read.
            return rows.Cast<IDictionary<string, object?>>().Select(d => new PackageLookupItemDTO
            {
                IPackageId = RowAccess.GetLong(d, "IPackageId"),
                IPackageFullName = RowAccess.GetString(d, "IPackageFullName") ?? RowAccess.GetString(d, "IPackageName")
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetInventoryPackagesLookup failed");
            return new List<PackageLookupItemDTO>();
        }
    }

    /// <summary>
    /// Maps one availability row; Available is taken from the row as returned, not computed here
    /// from Allotment minus Sold, and Amount is the only value read as nullable.
    /// </summary>
    private static PackageAvailabilityRowDTO Map(IDictionary<string, object?> d) => new()
    {
        IPackageId = RowAccess.GetLong(d, "IPackageId"),
        IPackageFullName = RowAccess.GetString(d, "IPackageFullName") ?? RowAccess.GetString(d, "IPackageName"),
        FromDate = RowAccess.GetDateTime(d, "FromDate"),
        ToDate = RowAccess.GetDateTime(d, "ToDate"),
        Allotment = RowAccess.GetInt(d, "Allotment"),
        Sold = RowAccess.GetInt(d, "Sold"),
        Available = RowAccess.GetInt(d, "Available"),
        Amount = RowAccess.GetDecimalOrNull(d, "Amount"),
        Currency = RowAccess.GetString(d, "Currency"),
        Status = RowAccess.GetString(d, "Status")
    };
}
