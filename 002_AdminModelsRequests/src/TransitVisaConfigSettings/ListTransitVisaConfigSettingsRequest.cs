/*
 * List filter with a nullable OnlyActive, so the active-state filter can stay unset.
 */
namespace Admin.Models.Requests.TransitVisaConfigSettings;

public sealed class ListTransitVisaConfigSettingsRequest
{
    public bool? OnlyActive { get; set; }
}
