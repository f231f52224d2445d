/*
 * Carries customer reviews with contact details, an active flag and an optional date, plus the
 * result of an action on one review, keyed by its int id.
 */
namespace Admin.DTO;

public class CustomerReviewDTO
{
    public int FeedBackReviewerID { get; set; }
    public string FeedBackReviewerName { get; set; }
    public string FeedBackReviewerMessage { get; set; }
    public string FeedBackReviewerCountry { get; set; }
    public string FeedBackReviewerEmail { get; set; }
    public string FeedBackPhoneNumber { get; set; }
    public bool FeedBackReviewerIsActive { get; set; }
    public DateTime? Date { get; set; }
}

public class CustomerReviewActionResult
{
    public bool Success { get; set; }
    public int FeedBackReviewerID { get; set; }
    public string Message { get; set; }
}
