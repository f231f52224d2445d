/*
 * Feedback review contract: a list by language flag, save, and delete by int id.
 */
namespace Admin.Repository.FeedbackReview;
public interface IFeedbackReviewRepository
{
    Task<List<Admin.DTO.FeedbackReviewDTO>> GetAll(int languageFlag);
    Task<bool> Save(Admin.DTO.FeedbackReviewSaveRequest req);
    Task<int> Delete(int feedBackId);
}
