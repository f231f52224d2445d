/*
 * Lists customer reviews and deletes one by reviewer id. There is no create, edit or on/off action
 * here. Delete rejects ids of zero or below and reports failure when the repository changed no
 * rows.
 */
namespace Admin.Services.CustomerReviews;

using Admin.DTO;
using Admin.Repository.CustomerReviews;

public class CustomerReviewService : ICustomerReviewService
{
    private readonly ICustomerReviewRepository _repo;

    public CustomerReviewService(ICustomerReviewRepository repository)
    {
        _repo = repository;
    }

    public async Task<List<CustomerReviewDTO>> GetAll()
    {
        return await _repo.GetAll();
    }

    /// <summary>
    /// Takes an int id, unlike the long ids used by the other services.
    /// </summary>
    public async Task<CustomerReviewActionResult> Delete(int feedBackReviewerId)
    {
        if (feedBackReviewerId <= 0) return new CustomerReviewActionResult { Success = false, Message = "Invalid id." };
        var rows = await _repo.Delete(feedBackReviewerId);
        if (rows <= 0) return new CustomerReviewActionResult { Success = false, Message = "Nothing deleted." };
        return new CustomerReviewActionResult { Success = true, FeedBackReviewerID = feedBackReviewerId, Message = "Deleted." };
    }
}
