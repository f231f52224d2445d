/*
 * Filter for listing cities, with an OnlyActive flag that is false by default.
 */
namespace Admin.Models.Requests.WelrivikCity;

public sealed class ListWelrivikCityRequest
{
    public bool OnlyActive { get; set; }
}
