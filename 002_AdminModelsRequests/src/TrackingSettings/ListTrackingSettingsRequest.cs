/*
 * List filter whose nullable OnlyActive lets a caller leave the active-state filter unset.
 */
namespace Admin.Models.Requests.TrackingSettings;

public sealed class ListTrackingSettingsRequest
{
    public bool? OnlyActive { get; set; }
}
