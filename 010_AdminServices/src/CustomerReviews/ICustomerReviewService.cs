/*
 * Lists all customer reviews and deletes one by reviewer id, returning a result object.
 */
using Admin.DTO;

namespace Admin.Services.CustomerReviews;

/// <summary>
/// Customer Reviews management for the DORSARIO v12 Admin Panel.
/// Manages customer feedback and reviews — read-only list with approve and delete actions.
/// </summary>
public interface ICustomerReviewService
{
    Task<List<CustomerReviewDTO>> GetAll();
    Task<CustomerReviewActionResult> Delete(int feedBackReviewerId);
}
