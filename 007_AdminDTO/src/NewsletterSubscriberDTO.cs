/*
 * Carries one newsletter subscriber: the e-mail address, the news type subscribed to and the date.
 */
namespace Admin.DTO;

public class NewsletterSubscriberDTO
{
    public string Email { get; set; }
    public string NewsType { get; set; }
    public DateTime? Date { get; set; }
}
