/*
 * Lists, saves and removes customer feedback reviews through three stored procedures, and each
 * call opens and disposes its own connection from the factory. Rows are read as column-name
 * dictionaries and turned into DTOs by Map, whose column names match the parameters that Save
 * sends. Errors are logged as warnings and become an empty list, false or 0.
 */
namespace Admin.Repository.FeedbackReview;

using Admin.DTO;
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

public class FeedbackReviewRepository : IFeedbackReviewRepository
{
    private readonly IDbConnectionFactory _connectionFactory;
    private readonly ILogger<FeedbackReviewRepository> _logger;

    public FeedbackReviewRepository(IDbConnectionFactory cf, ILogger<FeedbackReviewRepository> logger)
    {
        _connectionFactory = cf;
        _logger = logger;
    }

    /// <summary>
    /// languageFlag is passed straight to the procedure as the review language filter, with no
    /// range check here.
    /// </summary>
    public async Task<List<FeedbackReviewDTO>> GetAll(int languageFlag)
    {
        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@ReviewerLangFlg", languageFlag, System.Data.DbType.Int32);
            // Each row is cast to a dictionary and handed to Map, so an empty result gives an
            // empty list.
            return (await c.QueryAsync("SelectFeedBackReviews", p, commandType: System.Data.CommandType.StoredProcedure))
                .Cast<IDictionary<string, object?>>().ToList()
                .Select(Map).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "SelectFeedBackReviews failed");
            return new List<FeedbackReviewDTO>();
        }
    }

    public async Task<bool> Save(FeedbackReviewSaveRequest req)
    {
        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@ReviewerName", req.ReviewerName, System.Data.DbType.String);
            p.Add("@ReviewerMessage", req.ReviewerMessage, System.Data.DbType.String);
            // The review date comes from the server clock in UTC at save time, not from the
            // request.
            p.Add("@ReviewerDate", DateTime.UtcNow, System.Data.DbType.DateTime);
            p.Add("@ReviewerCountry", req.ReviewerCountry ?? string.Empty, System.Data.DbType.String);
            // A type id of 0 is stored as 1, so 0 gives 1 while 3 stays 3.
            p.Add("@ReviewerLangFlg", req.FeedBackTypId == 0 ? 1 : req.FeedBackTypId, System.Data.DbType.Int32);
            // A saved review is always marked active.
            p.Add("@IsActive", 1, System.Data.DbType.Int32);
            p.Add("@HomeImage", req.HomeImage ?? string.Empty, System.Data.DbType.String);
            p.Add("@StarRating", req.ReviewerStarRating, System.Data.DbType.Int32);
            p.Add("@BannerImage", req.BannerImage ?? string.Empty, System.Data.DbType.String);
            p.Add("@FeedbackId", req.FeedBackID, System.Data.DbType.Int32);
            p.Add("@Designation", req.Designation ?? string.Empty, System.Data.DbType.String);
            var rows = await c.ExecuteAsync("InsertFeedBackReviewDetails", p, commandType: System.Data.CommandType.StoredProcedure);
            // Success means the affected-row count is zero or more, and only an exception gives
            // false.
            return rows >= 0;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "InsertFeedBackReviewDetails failed for FeedBackID={FeedBackID}", req.FeedBackID);
            return false;
        }
    }

    public async Task<int> Delete(int feedBackId)
    {
        // A non-positive id returns 0 without a database call, the same value as a failure or no
        // affected row.
        if (feedBackId <= 0)
        {
            return 0;
        }

        try
        {
            using var c = _connectionFactory.Create();
            var p = new DynamicParameters();
            p.Add("@FeedbackId", feedBackId, System.Data.DbType.Int32);
            return await c.ExecuteAsync("UpdateFeedbackDetails", p, commandType: System.Data.CommandType.StoredProcedure);
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "UpdateFeedbackDetails (soft-delete) failed for FeedBackID={FeedBackID}", feedBackId);
            return 0;
        }
    }

    /// <summary>
    /// Maps one row to a DTO. The ReviewerLangFlg column fills FeedBackTypId and StarRating fills
    /// ReviewerStarRating, matching the parameter names Save uses.
    /// </summary>
    private static FeedbackReviewDTO Map(IDictionary<string, object?> d) => new()
    {
        FeedBackID = RowAccess.GetInt(d, "FeedbackId"),
        ReviewerName = RowAccess.GetString(d, "ReviewerName"),
        ReviewerMessage = RowAccess.GetString(d, "ReviewerMessage"),
        ReviewerDate = RowAccess.GetDateTime(d, "ReviewerDate"),
        ReviewerCountry = RowAccess.GetString(d, "ReviewerCountry"),
        FeedBackTypId = RowAccess.GetInt(d, "ReviewerLangFlg"),
        IsActive = RowAccess.GetInt(d, "IsActive"),
        ReviewerStarRating = RowAccess.GetInt(d, "StarRating"),
        Designation = RowAccess.GetString(d, "Designation"),
        HomeImage = RowAccess.GetString(d, "HomeImage"),
        BannerImage = RowAccess.GetString(d, "BannerImage")
    };
}
