/*
 * Lists customer enquiries about special offers within a caller-given date window and deletes
 * single enquiries, each through its own stored procedure on a fresh connection that is disposed
 * when the method ends. Rows are mapped by column name into DTOs, and caught exceptions are logged
 * and returned as an empty list or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.SpecialOfferEnquiry;

public class SpecialOfferEnquiryRepository : ISpecialOfferEnquiryRepository
{
    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<SpecialOfferEnquiryRepository> _logger;

    public SpecialOfferEnquiryRepository(IDbConnectionFactory cf, ILogger<SpecialOfferEnquiryRepository> logger)
    {
        _cf = cf;
        _logger = logger;
    }

    public async Task<List<SpecialOfferEnquiryDTO>> GetAll(DateTime validFrom, DateTime validTo)
    {
        try
        {
            using var conn = _cf.Create();
            var dynParam = new DynamicParameters();
            // The id is fixed at 0, so only the two dates vary between calls; they are passed
            // through unchecked, even when validFrom is later than validTo.
            dynParam.Add("@idEnquiry", 0L, DbType.Int64);
            dynParam.Add("@validFrom", validFrom, DbType.DateTime);
            dynParam.Add("@validTo", validTo, DbType.DateTime);

            var rows = await conn.QueryAsync(
                "usp_SelectSpecialOfferEnquiry", dynParam, commandType: CommandType.StoredProcedure);
            return rows.Cast<IDictionary<string, object>>().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_SelectSpecialOfferEnquiry failed");
            // An empty list is returned for both a failure and a period with no enquiries.
            return new List<SpecialOfferEnquiryDTO>();
        }
    }

    public async Task<int> Delete(long idEnquiry)
    {
        // Non-positive ids return 0 without a database call; since a caught exception also returns
        // 0, callers cannot tell a rejected id from a failure.
        if (idEnquiry <= 0) return 0;
        try
        {
            using var conn = _cf.Create();
            var dynParam = new DynamicParameters();
            dynParam.Add("@idEnquiry", idEnquiry, DbType.Int64);
            return await conn.ExecuteAsync("usp_DeleteSpecialOfferEnquiry", dynParam, commandType: CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "usp_DeleteSpecialOfferEnquiry failed for id={Id}", idEnquiry);
            return 0;
        }
    }

    /// <summary>
    /// Unlike the offer mapping, a missing createdOn is left as the nullable result of GetDateTime
    /// rather than replaced with the current time.
    /// </summary>
    private static SpecialOfferEnquiryDTO Map(IDictionary<string, object> d) => new()
    {
        IdEnquiry             = RowAccess.GetLong(d, "idEnquiry"),
        FirstName             = RowAccess.GetString(d, "firstName"),
        MiddleName            = RowAccess.GetString(d, "middleName"),
        LastName              = RowAccess.GetString(d, "lastName"),
        OfferName             = RowAccess.GetString(d, "offerName"),
        ContactNo             = RowAccess.GetString(d, "contactNo"),
        EmailId               = RowAccess.GetString(d, "emailId"),
        OfferDetails          = RowAccess.GetString(d, "offerDetails"),
        MoreDetails           = RowAccess.GetString(d, "moreDetails"),
        CreatedOn             = RowAccess.GetDateTime(d, "createdOn"),
        Nationality           = RowAccess.GetString(d, "nationality"),
        ResidencePermitCountry = RowAccess.GetString(d, "residencePermitCountry"),
        PurposeOfVisit        = RowAccess.GetString(d, "purposeOfVisit"),
    };
}
