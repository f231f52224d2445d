/*
 * Lists package enquiries for a date range and deletes one enquiry by id. Each call opens its own
 * connection from the injected factory and disposes it when the call ends. Read rows come back
 * from Dapper as dynamic rows, are cast to dictionaries, and Map copies their columns into DTOs
 * through RowAccess. Failures are logged as warnings and not rethrown: GetAll yields an empty list
 * and Delete yields 0, so callers cannot tell an error from an empty result.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.StaticPackageEnquiry;

/// <summary>
/// Package-enquiry rows come from <c>usp_SelectStaticPackageEnquiry</c> with
/// @idEnquiry=0. Delete runs <c>usp_DeleteStaticPackageEnquiry</c> and returns
/// the affected row count (0 on failure or for a non-positive id).
/// </summary>
public class StaticPackageEnquiryRepository : IStaticPackageEnquiryRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<StaticPackageEnquiryRepository> _logger;

    public StaticPackageEnquiryRepository(IDbConnectionFactory cf, ILogger<StaticPackageEnquiryRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<StaticPackageEnquiryDTO>> GetAll(DateTime validFrom, DateTime validTo)
    {
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@idEnquiry", 0L, DbType.Int64);
            p.Add("@validFrom", validFrom, DbType.DateTime);
            p.Add("@validTo", validTo, DbType.DateTime);

            // The non-generic QueryAsync returns one dynamic row per result row, and nothing is
            // buffered past the end of the try block.
            var rows = await conn.QueryAsync(
                "usp_SelectStaticPackageEnquiry", p, commandType: CommandType.StoredProcedure);

            // The cast works because Dapper's dynamic rows implement IDictionary<string, object>;
            // Map's object? value type differs only in nullability annotation.
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectStaticPackageEnquiry failed");
            return new List<StaticPackageEnquiryDTO>();
        }
    }

    public async Task<int> Delete(long idEnquiry)
    {
        if (idEnquiry <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@idEnquiry", idEnquiry, DbType.Int64);

            // ExecuteAsync returns the row count that SQL Server reports. If the procedure
            // suppresses counts, ADO.NET reports -1 here.
            return await conn.ExecuteAsync(
                "usp_DeleteStaticPackageEnquiry", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_DeleteStaticPackageEnquiry failed for id={Id}", idEnquiry);
            return 0;
        }
    }

    /// <summary>
    /// Each key names a result column of usp_SelectStaticPackageEnquiry. FixedPackageDate and
    /// Passengers are read as text, while the three passenger counts are read as ints.
    /// </summary>
    private static StaticPackageEnquiryDTO Map(IDictionary<string, object?> d) => new()
    {
        IdEnquiry = RowAccess.GetLong(d, "idEnquiry"),
        PackageName = RowAccess.GetString(d, "PackageName"),
        FirstName = RowAccess.GetString(d, "firstName"),
        LastName = RowAccess.GetString(d, "lastName"),
        ContactNo = RowAccess.GetString(d, "contactNo"),
        EmailId = RowAccess.GetString(d, "emailId"),
        MoreDetails = RowAccess.GetString(d, "moreDetails"),
        CreatedOn = RowAccess.GetDateTime(d, "createdOn"),
        IataBranchId = RowAccess.GetInt(d, "IataBranchID"),
        CityName = RowAccess.GetString(d, "CityName"),
        FixedPackageDate = RowAccess.GetString(d, "FixedPackageDate"),
        AdultCount = RowAccess.GetInt(d, "AdultCount"),
        ChildCount = RowAccess.GetInt(d, "ChildCount"),
        InfantCount = RowAccess.GetInt(d, "InfantCount"),
        Passengers = RowAccess.GetString(d, "Passengers"),
    };
}
