/*
 * Lists package enquiries, loads one package's itinerary, and approves or deletes a package, each
 * through its own stored procedure. Every call takes a connection from the injected factory and
 * disposes it when the call ends. Rows come back from Dapper as name-keyed dictionaries and are
 * projected straight into DTOs inside each method. Non-positive package ids short-circuit to an
 * empty list or 0 without a database call, and any exception is logged as a warning and returns
 * the same empty or zero value.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.WelrivikPackageEnquiry;

public class WelrivikPackageEnquiryRepository : IWelrivikPackageEnquiryRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<WelrivikPackageEnquiryRepository> _logger;

    public WelrivikPackageEnquiryRepository(IDbConnectionFactory cf, ILogger<WelrivikPackageEnquiryRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<WelrivikPackageEnquiryDTO>> GetAll()
    {
        try
        {
            using var c = _cf.Create();
            var rows = await c.QueryAsync("GetUserPackageDetails", null, commandType: CommandType.StoredProcedure);
            // Column AduserpackId fills PackageId, so the column and property names differ here
            // and a rename on either side breaks this mapping.
            return rows.Cast<IDictionary<string, object>>().Select(d => new WelrivikPackageEnquiryDTO
            {
                PackageId = RowAccess.GetLong(d, "AduserpackId"),
                PackName = RowAccess.GetString(d, "PackName"),
                Description = RowAccess.GetString(d, "Description"),
                Amount = RowAccess.GetDecimal(d, "Amount"),
                ImageUrl = RowAccess.GetString(d, "ImageUrl"),
                Currency = RowAccess.GetString(d, "Currency"),
                Status = RowAccess.GetInt(d, "Status"),
                PaasengerName = RowAccess.GetString(d, "PaasengerName"),
                PaasengerEmail = RowAccess.GetString(d, "PaasengerEmail"),
                PaasengerPhone = RowAccess.GetString(d, "PaasengerPhone")
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetUserPackageDetails (Welrivik enquiry list) failed");
            return new List<WelrivikPackageEnquiryDTO>();
        }
    }

    public async Task<List<WelrivikPackageItineraryDTO>> GetItinerary(long packageId)
    {
        // A non-positive id yields an empty list, which callers cannot tell apart from a package
        // with no itinerary rows or a failed query.
        if (packageId <= 0) return new List<WelrivikPackageItineraryDTO>();
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PackageId", packageId);
            var rows = await c.QueryAsync("GetSelectedPackageItineraryDetails", p,
                commandType: CommandType.StoredProcedure);
            // SelectedTripInfo is read into SelectedInfo and SlNo is read as a string, so these
            // column names do not match the DTO names.
            return rows.Cast<IDictionary<string, object>>().Select(d => new WelrivikPackageItineraryDTO
            {
                SlNo = RowAccess.GetString(d, "SlNo"),
                PropertyId = RowAccess.GetInt(d, "PropertyId"),
                SearchCriteria = RowAccess.GetString(d, "SearchCriteria"),
                SelectedInfo = RowAccess.GetString(d, "SelectedTripInfo")
            }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "GetSelectedPackageItineraryDetails failed for PackageId={Id}", packageId);
            return new List<WelrivikPackageItineraryDTO>();
        }
    }

    public async Task<int> Approve(long packageId)
    {
        if (packageId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PackageId", packageId);
            // Status is always sent as 2 alongside the id, and the method returns the affected-row
            // count the procedure reports.
            p.Add("@Status", 2);
            return await c.ExecuteAsync("InsertPackagDetails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertPackagDetails failed for PackageId={Id}", packageId);
            return 0;
        }
    }

    public async Task<int> Delete(long packageId)
    {
        if (packageId <= 0) return 0;
        try
        {
            using var c = _cf.Create();
            var p = new DynamicParameters();
            p.Add("@PackageId", packageId);
            // Returns the reported affected-row count, so 0 covers an invalid id, a caught
            // exception, or a reported count of 0 alike.
            return await c.ExecuteAsync("DeletePackageDetails", p, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeletePackageDetails failed for PackageId={Id}", packageId);
            return 0;
        }
    }
}
