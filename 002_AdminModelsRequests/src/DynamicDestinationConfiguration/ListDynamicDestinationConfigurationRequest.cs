/*
 * Optional active-state and city-name filters; either may be null.
 */
namespace Admin.Models.Requests.DynamicDestinationConfiguration;

public sealed class ListDynamicDestinationConfigurationRequest
{
    public bool? OnlyActive { get; set; }
    public string? CityNameFilter { get; set; }
}
