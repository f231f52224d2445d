/*
 * Validates per-page meta tag records (page, title, description and keywords) and stores them
 * through IMetaTagsRepository, reporting outcomes as MetaTagsSaveResult. Save rejects a request
 * unless all four text fields are filled, before any repository call. Delete rejects non-positive
 * ids. Reads pass through unchanged.
 */
using Admin.DTO;
using Admin.Repository.MetaTags;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.MetaTags
{
    public class MetaTagsService : IMetaTagsService
    {
        private readonly IMetaTagsRepository _repository;

        public MetaTagsService(IMetaTagsRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<MetaTagsDTO>> GetAll()
        {
            return await _repository.GetAll();
        }

        public async Task<MetaTagsDTO> GetById(int id)
        {
            return await _repository.GetById(id);
        }

        /// <summary>
        /// All four text fields are required and are checked in the order Page, Title, Description,
        /// KeyWords. The first blank or whitespace-only one decides the message.
        /// </summary>
        public async Task<MetaTagsSaveResult> Save(MetaTagsSaveRequest req)
        {
            if (req == null)
                return new MetaTagsSaveResult { Success = false, Message = "Request is required." };

            if (string.IsNullOrWhiteSpace(req.Page))
                return new MetaTagsSaveResult { Success = false, Message = "Page is required." };

            if (string.IsNullOrWhiteSpace(req.Title))
                return new MetaTagsSaveResult { Success = false, Message = "Title is required." };

            if (string.IsNullOrWhiteSpace(req.Description))
                return new MetaTagsSaveResult { Success = false, Message = "Description is required." };

            if (string.IsNullOrWhiteSpace(req.KeyWords))
                return new MetaTagsSaveResult { Success = false, Message = "Keywords are required." };

            bool ok = await _repository.Save(req);
            // A req.Id above 0 reports an update and 0 reports a creation; for example, Id 7 gives
            // "Meta tag updated.". On failure no id is returned.
            return ok
                ? new MetaTagsSaveResult { Success = true, Id = req.Id, Message = req.Id > 0 ? "Meta tag updated." : "Meta tag created." }
                : new MetaTagsSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<MetaTagsSaveResult> Delete(int id)
        {
            // Ids of 0 or less never reach the repository.
            if (id <= 0)
                return new MetaTagsSaveResult { Success = false, Message = "Invalid id." };

            // Only a positive affected-row count is success; 0 returns "Nothing deleted.".
            int affected = await _repository.Delete(id);
            return affected > 0
                ? new MetaTagsSaveResult { Success = true, Id = id, Message = "Deleted." }
                : new MetaTagsSaveResult { Success = false, Message = "Nothing deleted." };
        }
    }
}
