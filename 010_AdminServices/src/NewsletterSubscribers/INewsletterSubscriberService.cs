/*
 * Declares one asynchronous read that returns every newsletter subscriber as a list.
 */
using Admin.DTO;

namespace Admin.Services.NewsletterSubscribers;

public interface INewsletterSubscriberService
{
    Task<List<NewsletterSubscriberDTO>> GetAll();
}
