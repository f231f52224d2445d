/*
 * Carries customer feedback reviews with an int id: a listed review, the save request whose fields
 * go out as InsertFeedBackReviewDetails parameters, and a result with a success flag, id and
 * message.
 */
namespace Admin.DTO;

public class FeedbackReviewDTO
{
    public int FeedBackID { get; set; }
    public string ReviewerName { get; set; }
    public string ReviewerMessage { get; set; }
    public DateTime? ReviewerDate { get; set; }
    public string ReviewerCountry { get; set; }
    public int FeedBackTypId { get; set; }
    public int IsActive { get; set; }
    public int ReviewerStarRating { get; set; }
    public string Designation { get; set; }
    public string HomeImage { get; set; }
    public string BannerImage { get; set; }
}

public class FeedbackReviewSaveRequest
{
    public int FeedBackID { get; set; }
    public string? ReviewerName { get; set; }
    public string? ReviewerMessage { get; set; }
    public string? ReviewerCountry { get; set; }
    public int FeedBackTypId { get; set; }
    public int ReviewerStarRating { get; set; }
    public string? Designation { get; set; }
    public string? HomeImage { get; set; }
    public string? BannerImage { get; set; }
}

public class FeedbackReviewSaveResult
{
    public bool Success { get; set; }
    public int FeedBackID { get; set; }
    public string Message { get; set; }
}
