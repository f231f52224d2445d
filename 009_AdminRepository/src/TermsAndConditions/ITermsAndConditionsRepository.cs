/*
 * Manages terms categories and terms entries. Categories can be listed, fetched by id, saved,
 * deleted and toggled, while entries here can only be listed, deleted and toggled.
 */
using Admin.DTO;

namespace Admin.Repository.TermsAndConditions;

public interface ITermsAndConditionsRepository
{
    // ---- Category ----------------------------------------------------
    Task<List<TermsCategoryDTO>> GetCategories();
    /// <summary>
    /// Returns a nullable DTO, so callers must handle a category that is not found.
    /// </summary>
    Task<TermsCategoryDTO?> GetCategoryById(int id);
    Task<bool> SaveCategory(TermsCategorySaveRequest req);
    Task<int> DeleteCategory(int id);
    Task<int> ToggleCategory(int id);

    // ---- Entry -------------------------------------------------------
    Task<List<TermsEntryDTO>> GetEntries();
    Task<int> DeleteEntry(int id);
    Task<int> ToggleEntry(int id);
}
