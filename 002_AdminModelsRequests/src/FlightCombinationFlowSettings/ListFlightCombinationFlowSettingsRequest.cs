/*
 * List filter whose nullable OnlyActive lets the active-state filter stay unset.
 */
namespace Admin.Models.Requests.FlightCombinationFlowSettings;

public sealed class ListFlightCombinationFlowSettingsRequest
{
    public bool? OnlyActive { get; set; }
}
