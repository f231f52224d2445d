/*
 * Defines the hotel lookup masters (facilities, amenities, meal-plan types and free-flow tags),
 * each with a name, its Ar variant and an IsActive flag that defaults to true, plus a save result.
 * Their keys are int, unlike the long keys of the activity masters, while the save result reports
 * a long Id.
 */
namespace Admin.DTO
{
    public class FacilityMasterDTO
    {
        public int FacilityMasterId { get; set; }
        public string? FacilityName { get; set; }
        public string? FacilityNameAr { get; set; }
        public string? FacilityCode { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class AmenitiesMasterDTO
    {
        public int AmenitiesMasterId { get; set; }
        public string? AmenitiesName { get; set; }
        public string? AmenitiesNameAr { get; set; }
        public string? AmenitiesCode { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class MealPlanTypeMasterDTO
    {
        public int MealPlanTypeMasterId { get; set; }
        public string? MealPlanTypeName { get; set; }
        public string? MealPlanTypeNameAr { get; set; }
        /// <summary>
        /// IsDefault starts false, unlike IsActive, so a new meal-plan type is active but not the
        /// default.
        /// </summary>
        public bool IsDefault { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class FreeFlowTagMasterDTO
    {
        public int HotelFreeFlowTagId { get; set; }
        public string? HotelFreeFlowTagName { get; set; }
        public string? HotelFreeFlowTagNameAr { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class HotelMasterSaveResult
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public long Id { get; set; }
    }
}
