/*
 * Carries the city whose airports are listed.
 */
namespace Admin.Models.Requests.WelrivikCity;

public sealed class AirportsByCityRequest
{
    public string? City { get; set; }
}
