/*
 * Contract for feedback reviews: listing by an integer language flag, saving a request, and
 * deleting by int id.
 */
using Admin.DTO;

namespace Admin.Services.FeedbackReview;

public interface IFeedbackReviewService
{
    Task<List<FeedbackReviewDTO>> GetAll(int languageFlag);
    Task<FeedbackReviewSaveResult> Save(FeedbackReviewSaveRequest req);
    Task<FeedbackReviewSaveResult> Delete(int feedBackId);
}
