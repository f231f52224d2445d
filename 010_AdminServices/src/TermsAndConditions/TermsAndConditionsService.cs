/*
 * Manages terms and conditions categories and their entries for the admin site, sending every read
 * and write to the injected repository. The write methods share one pattern. They reject a missing
 * request, or an id of zero or less, before any repository call. They then turn the repository's
 * returned count or flag into a TermsCategorySaveResult, and entry operations reuse that same
 * result type.
 */
using Admin.DTO;
using Admin.Repository.TermsAndConditions;


namespace Admin.Services.TermsAndConditions
{
    public class TermsAndConditionsService : ITermsAndConditionsService
    {
        private readonly ITermsAndConditionsRepository repo;

        public TermsAndConditionsService(ITermsAndConditionsRepository repository)
        {
            repo = repository;
        }

        public async Task<List<TermsCategoryDTO>> GetCategories()
        {
            return await repo.GetCategories();
        }

        public async Task<TermsCategoryDTO?> GetCategoryById(int id)
        {
            return await repo.GetCategoryById(id);
        }

        public async Task<TermsCategorySaveResult> SaveCategory(TermsCategorySaveRequest req)
        {
            if (req == null)
            {
                return new TermsCategorySaveResult { Success = false, Message = "Request is required." };
            }
            // Only the name is checked here. A request with no id still passes and is reported
            // below as a create.
            if (string.IsNullOrWhiteSpace(req.CateagoryName))
            {
                return new TermsCategorySaveResult { Success = false, Message = "Category name is required." };
            }
            bool ok = await repo.SaveCategory(req);
            return !ok
                ? new TermsCategorySaveResult { Success = false, Message = "Save failed." }
                : new TermsCategorySaveResult
                {
                    Success = true,
                    Id = req.Id,
                    Message = req.Id > 0 ? "Category updated." : "Category created."
                };
        }

        public async Task<TermsCategorySaveResult> DeleteCategory(int id)
        {
            if (id <= 0)
            {
                return new TermsCategorySaveResult { Success = false, Message = "Invalid id." };
            }
            int rows = await repo.DeleteCategory(id);
            // A count of zero, for example when the id matches no row, yields Nothing deleted
            // rather than an error.
            return rows <= 0
                ? new TermsCategorySaveResult { Success = false, Message = "Nothing deleted." }
                : new TermsCategorySaveResult { Success = true, Id = id, Message = "Deleted." };
        }

        public async Task<TermsCategorySaveResult> ToggleCategory(int id)
        {
            if (id <= 0)
            {
                return new TermsCategorySaveResult { Success = false, Message = "Invalid id." };
            }
            // Success depends only on a row being affected; the result does not say which state
            // the category ended in.
            int rows = await repo.ToggleCategory(id);
            return rows <= 0
                ? new TermsCategorySaveResult { Success = false, Message = "Nothing toggled." }
                : new TermsCategorySaveResult { Success = true, Id = id, Message = "Status updated." };
        }

        public async Task<List<TermsEntryDTO>> GetEntries()
        {
            return await repo.GetEntries();
        }

        public async Task<TermsCategorySaveResult> DeleteEntry(int id)
        {
            if (id <= 0)
            {
                return new TermsCategorySaveResult { Success = false, Message = "Invalid id." };
            }
            // Entries are deleted by their own id, and the outcome comes back through the category
            // result type.
            int rows = await repo.DeleteEntry(id);
            return rows <= 0
                ? new TermsCategorySaveResult { Success = false, Message = "Nothing deleted." }
                : new TermsCategorySaveResult { Success = true, Id = id, Message = "Deleted." };
        }

        public async Task<TermsCategorySaveResult> ToggleEntry(int id)
        {
            if (id <= 0)
            {
                return new TermsCategorySaveResult { Success = false, Message = "Invalid id." };
            }
            int rows = await repo.ToggleEntry(id);
            // As with categories, the new state is not returned, only whether a row changed.
            return rows <= 0
                ? new TermsCategorySaveResult { Success = false, Message = "Nothing toggled." }
                : new TermsCategorySaveResult { Success = true, Id = id, Message = "Status updated." };
        }
    }
}
