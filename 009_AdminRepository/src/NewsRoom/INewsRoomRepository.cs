/*
 * Contract for news-room items keyed by a long news id: list, fetch one (nullable), save, delete
 * and toggle.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.NewsRoom;

public interface INewsRoomRepository
{
    Task<List<NewsRoomDTO>> GetAll();
    Task<NewsRoomDTO?> GetById(long newsId);
    Task<bool> Save(NewsRoomSaveRequest req);
    Task<int> Delete(long newsId);
    /// <summary>
    /// Toggle takes only the id, so the caller does not supply the new state.
    /// </summary>
    Task<int> Toggle(long newsId);
}
