/*
 * Declares category and entry management for terms and conditions. Categories support full CRUD
 * plus a toggle; entries can only be listed, deleted and toggled. All writes share
 * TermsCategorySaveResult.
 */
using Admin.DTO;

namespace Admin.Services.TermsAndConditions;

/// <summary>
/// Terms &amp; Conditions admin service. Covers the categories and the
/// entries the screen depends on.
/// </summary>
public interface ITermsAndConditionsService
{
    // ---- Categories ----
    Task<List<TermsCategoryDTO>> GetCategories();
    /// <summary>
    /// Nullable result; check before use.
    /// </summary>
    Task<TermsCategoryDTO?> GetCategoryById(int id);
    Task<TermsCategorySaveResult> SaveCategory(TermsCategorySaveRequest req);
    Task<TermsCategorySaveResult> DeleteCategory(int id);
    Task<TermsCategorySaveResult> ToggleCategory(int id);

    // ---- Entries ----
    Task<List<TermsEntryDTO>> GetEntries();
    Task<TermsCategorySaveResult> DeleteEntry(int id);
    Task<TermsCategorySaveResult> ToggleEntry(int id);
}
