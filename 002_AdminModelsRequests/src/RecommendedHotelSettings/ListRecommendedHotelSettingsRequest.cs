/*
 * Filter for recommended hotel settings; Type and OnlyActive are both nullable and may be omitted.
 */
namespace Admin.Models.Requests.RecommendedHotelSettings;

public sealed class ListRecommendedHotelSettingsRequest
{
    public int? Type { get; set; }
    public bool? OnlyActive { get; set; }
}
