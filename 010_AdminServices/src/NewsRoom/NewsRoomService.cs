/*
 * Validates staff edits to news items and forwards them to INewsRoomRepository. It turns the
 * repository's boolean and row-count answers into NewsRoomSaveResult messages. Reads pass straight
 * through. Save checks the request before it touches the repository, and Delete and Toggle reject
 * non-positive ids without calling the repository. The service keeps no state beyond the injected
 * repository.
 */
using Admin.DTO;
using Admin.Repository.NewsRoom;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Admin.Services.NewsRoom
{
    public class NewsRoomService : INewsRoomService
    {
        private readonly INewsRoomRepository _repository;

        public NewsRoomService(INewsRoomRepository repository)
        {
            _repository = repository;
        }

        public async Task<List<NewsRoomDTO>> GetAll()
        {
            return await _repository.GetAll();
        }

        public async Task<NewsRoomDTO> GetById(long newsId)
        {
            return await _repository.GetById(newsId);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so a request missing both heading and
        /// description reports only the heading. A whitespace-only value counts as missing.
        /// </summary>
        public async Task<NewsRoomSaveResult> Save(NewsRoomSaveRequest req)
        {
            if (req == null)
                return new NewsRoomSaveResult { Success = false, Message = "Request is required." };

            if (string.IsNullOrWhiteSpace(req.NewsHeading))
                return new NewsRoomSaveResult { Success = false, Message = "News heading is required." };

            if (string.IsNullOrWhiteSpace(req.NewsDesc))
                return new NewsRoomSaveResult { Success = false, Message = "Description is required." };

            // The create-or-update wording is read from req.NewsID after the save: 0 gives "News
            // created." and 42 gives "News updated.". A false result returns no id.
            bool ok = await _repository.Save(req);
            return ok
                ? new NewsRoomSaveResult { Success = true, NewsID = req.NewsID, Message = req.NewsID > 0 ? "News updated." : "News created." }
                : new NewsRoomSaveResult { Success = false, Message = "Save failed." };
        }

        public async Task<NewsRoomSaveResult> Delete(long newsId)
        {
            // Zero and negative ids fail here, so the repository only ever receives ids of 1 or
            // more.
            if (newsId <= 0)
                return new NewsRoomSaveResult { Success = false, Message = "Invalid id." };

            // An affected count of 0, as for an id with no matching row, becomes a failure result
            // rather than an exception.
            int affected = await _repository.Delete(newsId);
            return affected > 0
                ? new NewsRoomSaveResult { Success = true, NewsID = newsId, Message = "Deleted." }
                : new NewsRoomSaveResult { Success = false, Message = "Nothing deleted." };
        }

        public async Task<NewsRoomSaveResult> Toggle(long newsId)
        {
            if (newsId <= 0)
                return new NewsRoomSaveResult { Success = false, Message = "Invalid id." };

            // The service does not pick the new status. It only reports whether at least one row
            // changed.
            int affected = await _repository.Toggle(newsId);
            return affected > 0
                ? new NewsRoomSaveResult { Success = true, NewsID = newsId, Message = "Status updated." }
                : new NewsRoomSaveResult { Success = false, Message = "Nothing toggled." };
        }
    }
}
