/*
 * Lists customer reviews and soft-deletes one by feedback reviewer id.
 */
using Admin.DTO;

namespace Admin.Repository.CustomerReviews;

public interface ICustomerReviewRepository
{
    Task<List<CustomerReviewDTO>> GetAll();
    /// <summary>
    /// Marks a feedback row as deleted (`IsDeleted = TRUE`). Soft delete — the
    /// row stays for audit.
    /// </summary>
    Task<int> Delete(int feedBackReviewerId);
}
