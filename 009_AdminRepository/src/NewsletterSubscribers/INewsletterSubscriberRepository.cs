/*
 * Read-only contract that returns every newsletter subscriber as one list; it has no filter or
 * paging parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.NewsletterSubscribers;

public interface INewsletterSubscriberRepository
{
    Task<List<NewsletterSubscriberDTO>> GetAll();
}
