/*
 * Contract for four hotel master lookup lists: facilities, amenities, meal plan types and free
 * flow tags. Each has the same shape: active-only listing, a save that takes the DTO itself and
 * returns HotelMasterSaveResult, and toggle and delete by int id returning a bool.
 */
using Admin.DTO;

namespace Admin.Services.HotelMasters;

public interface IHotelMastersService
{
    // Facilities
    Task<List<FacilityMasterDTO>> GetFacilities(bool onlyActive);
    Task<HotelMasterSaveResult> SaveFacility(FacilityMasterDTO dto);
    Task<bool> ToggleFacility(int id);
    Task<bool> DeleteFacility(int id);

    // Amenities
    Task<List<AmenitiesMasterDTO>> GetAmenities(bool onlyActive);
    Task<HotelMasterSaveResult> SaveAmenity(AmenitiesMasterDTO dto);
    Task<bool> ToggleAmenity(int id);
    Task<bool> DeleteAmenity(int id);

    // Meal Plan Types
    Task<List<MealPlanTypeMasterDTO>> GetMealPlanTypes(bool onlyActive);
    Task<HotelMasterSaveResult> SaveMealPlanType(MealPlanTypeMasterDTO dto);
    Task<bool> ToggleMealPlanType(int id);
    Task<bool> DeleteMealPlanType(int id);

    // Free Flow Tags
    Task<List<FreeFlowTagMasterDTO>> GetFreeFlowTags(bool onlyActive);
    Task<HotelMasterSaveResult> SaveFreeFlowTag(FreeFlowTagMasterDTO dto);
    Task<bool> ToggleFreeFlowTag(int id);
    Task<bool> DeleteFreeFlowTag(int id);
}
