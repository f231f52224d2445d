/*
 * Lists and deletes customer reviews through two stored procedures, with one fresh connection from
 * the injected factory per call. GetAll passes every returned row through Map. Both methods log
 * and swallow exceptions, returning an empty list or 0.
 */
using System.Data;
using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.CustomerReviews;

/// <summary>Constructor-injected Dapper repository for Customer Reviews, calling the customer review stored procedures.</summary>
public class CustomerReviewRepository : ICustomerReviewRepository
{
    private readonly IDbConnectionFactory _factory;
    private readonly ILogger<CustomerReviewRepository> _logger;

    public CustomerReviewRepository(IDbConnectionFactory factory, ILogger<CustomerReviewRepository> logger)
    {
        _factory = factory;
        _logger = logger;
    }

    /// <summary>calls SelectAllCustomerReview and maps all rows; on exception logs and returns an empty list.</summary>
    public async Task<List<CustomerReviewDTO>> GetAll()
    {
        try
        {
            using var conn = _factory.Create();
            // The procedure takes no parameters, so null goes in the parameter slot.
            var rows = await conn.QueryAsync("SelectAllCustomerReview", null, null, null, CommandType.StoredProcedure);
            // Rows come back as Dapper's untyped records and are cast to IDictionary<string,
            // object> so that Map can read columns by name. The column key FeedbackReviewerId
            // differs in case from the DTO property FeedBackReviewerID.
            return rows.Cast<IDictionary<string, object>>().ToList().Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectAllCustomerReview failed");
            return new List<CustomerReviewDTO>();
        }
    }

    /// <summary>calls DeleteCustomerReview with @FeedbackReviewerId; a value <= 0 returns 0 without calling the database; exceptions return 0.</summary>
    public async Task<int> Delete(int feedBackReviewerId)
    {
        // Ids here are int and sent as Int32, unlike the long ids of the other repositories. Zero
        // or below returns 0, the same value a failed call gives or a delete that matched no row.
        if (feedBackReviewerId <= 0) return 0;
        try
        {
            using var conn = _factory.Create();
            var param = new DynamicParameters();
            param.Add("@FeedbackReviewerId", feedBackReviewerId, DbType.Int32);
            return await conn.ExecuteAsync("DeleteCustomerReview", param, null, null, CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "DeleteCustomerReview failed for FeedBackReviewerID={Id}", feedBackReviewerId);
            return 0;
        }
    }

    /// <summary>maps a dynamic row dictionary into a CustomerReviewDTO using the RowAccess accessors.</summary>
    private static CustomerReviewDTO Map(IDictionary<string, object> d) => new()
    {
        FeedBackReviewerID = d.GetInt("FeedbackReviewerId"),
        FeedBackReviewerName = d.GetString("FeedBackReviewerName"),
        FeedBackReviewerMessage = d.GetString("FeedBackReviewerMessage"),
        FeedBackReviewerCountry = d.GetString("FeedBackReviewerCountry"),
        FeedBackReviewerEmail = d.GetString("FeedBackReviewerEmail"),
        FeedBackPhoneNumber = d.GetString("FeedBackPhoneNumber"),
        FeedBackReviewerIsActive = d.GetBool("IsActive"),
        Date = d.GetDateTime("Date"),
    };
}
