/*
 * List filter whose OnlyActive is nullable, so the active-state filter can be left unset.
 */
namespace Admin.Models.Requests.CustomerFeedbackSettings;

public sealed class ListCustomerFeedbackSettingsRequest
{
    public bool? OnlyActive { get; set; }
}
