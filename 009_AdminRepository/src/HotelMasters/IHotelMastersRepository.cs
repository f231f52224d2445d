/*
 * Manages four hotel master lookups: facilities, amenities, meal plan types and free-flow tags.
 * Each has a list with an active filter, a save taking its DTO, and a delete with an onlyDisable
 * flag.
 */
using Admin.DTO;
namespace Admin.Repository.HotelMasters;
public interface IHotelMastersRepository
{
    Task<List<FacilityMasterDTO>> GetFacilities(bool onlyActive);
    Task<int> SaveFacility(FacilityMasterDTO dto);
    Task<int> DeleteFacility(int id, bool onlyDisable);
    Task<List<AmenitiesMasterDTO>> GetAmenities(bool onlyActive);
    Task<int> SaveAmenity(AmenitiesMasterDTO dto);
    Task<int> DeleteAmenity(int id, bool onlyDisable);
    Task<List<MealPlanTypeMasterDTO>> GetMealPlanTypes(bool onlyActive);
    Task<int> SaveMealPlanType(MealPlanTypeMasterDTO dto);
    Task<int> DeleteMealPlanType(int id, bool onlyDisable);
    Task<List<FreeFlowTagMasterDTO>> GetFreeFlowTags(bool onlyActive);
    /// <summary>
    /// Returns a long, unlike the other three saves, yet its delete takes an int id.
    /// </summary>
    Task<long> SaveFreeFlowTag(FreeFlowTagMasterDTO dto);
    Task<int> DeleteFreeFlowTag(int id, bool onlyDisable);
}
