/*
 * Exposes the newsletter subscriber list read-only. GetAll goes straight to
 * INewsletterSubscriberRepository without filtering, paging or validation, and the caller receives
 * whatever list the repository returns.
 */
using Admin.DTO;
using Admin.Repository.NewsletterSubscribers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.NewsletterSubscribers
{
    public class NewsletterSubscriberService : INewsletterSubscriberService
    {
        private readonly INewsletterSubscriberRepository _repository;

        public NewsletterSubscriberService(INewsletterSubscriberRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<NewsletterSubscriberDTO>> GetAll()
        {
            return await _repository.GetAll();
        }
    }
}
