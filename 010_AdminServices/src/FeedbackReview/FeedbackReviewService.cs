/*
 * Lets staff list, save and delete customer reviews through IFeedbackReviewRepository. Listing is
 * scoped by a language flag that falls back to 1 when the caller passes 0 or less. Save checks
 * name, message and star rating before it writes. Delete guards the id and maps the affected-row
 * count to a result.
 */
using Admin.DTO;
using Admin.Repository.FeedbackReview;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.FeedbackReview
{
    public class FeedbackReviewService : IFeedbackReviewService
    {
        private readonly IFeedbackReviewRepository _repository;

        public FeedbackReviewService(IFeedbackReviewRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<FeedbackReviewDTO>> GetAll(int languageFlag)
        {
            // A flag of 0 or -2 becomes 1, while 3 is passed on unchanged.
            int flag = languageFlag > 0 ? languageFlag : 1;
            return await _repository.GetAll(flag);
        }

        public async Task<FeedbackReviewSaveResult> Save(FeedbackReviewSaveRequest req)
        {
            if (req == null)
                return new FeedbackReviewSaveResult { Success = false, Message = "Request is required." };

            // Checks stop at the first failure, in the order request, ReviewerName,
            // ReviewerMessage, rating. Whitespace-only text counts as missing.
            if (string.IsNullOrWhiteSpace(req.ReviewerName))
                return new FeedbackReviewSaveResult { Success = false, Message = "Reviewer name is required." };

            if (string.IsNullOrWhiteSpace(req.ReviewerMessage))
                return new FeedbackReviewSaveResult { Success = false, Message = "Review message is required." };

            // The rating range is inclusive at both ends: 0 and 5 pass, while -1 and 6 fail.
            if (req.ReviewerStarRating < 0 || req.ReviewerStarRating > 5)
                return new FeedbackReviewSaveResult { Success = false, Message = "Star rating must be between 0 and 5." };

            bool ok = await _repository.Save(req);
            // A req.FeedBackID above 0 reports an update, otherwise a creation. The id in the
            // result is the request's value as read after the save.
            return ok
                ? new FeedbackReviewSaveResult
                {
                    Success = true,
                    FeedBackID = req.FeedBackID,
                    Message = req.FeedBackID > 0 ? "Review updated." : "Review created."
                }
                : new FeedbackReviewSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<FeedbackReviewSaveResult> Delete(int feedBackId)
        {
            if (feedBackId <= 0)
                return new FeedbackReviewSaveResult { Success = false, Message = "Invalid id." };

            // Only a positive affected-row count is success. Ids of 0 or less were already refused
            // above without a repository call.
            int affected = await _repository.Delete(feedBackId);
            return affected > 0
                ? new FeedbackReviewSaveResult { Success = true, FeedBackID = feedBackId, Message = "Deleted." }
                : new FeedbackReviewSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
