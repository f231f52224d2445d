/*
 * Holds a recommended hotel setting (its id, type code, CAX hotel id and name, recommended and
 * active flags) with the distance details that distance-type settings carry, the save request that
 * adds nothing to it, and one distance detail: a place name, its Ar variant and the distance value.
 */
namespace Admin.DTO
{
    public class RecommendedHotelSettingsItemDTO
    {
        public long RecommendedHotelID { get; set; }
        public int Type { get; set; }
        public long CaxHotelId { get; set; }
        public string? HotelName { get; set; }
        public bool IsRecommended { get; set; }
        public bool IsActive { get; set; }
        public List<DistanceFromHotelDetailDTO> DistanceFromHotelDetails { get; set; } = new();
    }

    public class RecommendedHotelSettingsSaveRequest : RecommendedHotelSettingsItemDTO
    {
    }

    public class DistanceFromHotelDetailDTO
    {
        public string? DistanceFrom { get; set; }
        public string? DistanceFromAr { get; set; }
        public double DistanceValue { get; set; }
    }
}
