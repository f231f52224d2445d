/*
 * Contract for newsroom items keyed by newsId: list, get, save, delete and toggle, the last three
 * sharing one result type.
 */
using Admin.DTO;

namespace Admin.Services.NewsRoom;

public interface INewsRoomService
{
    Task<List<NewsRoomDTO>> GetAll();
    Task<NewsRoomDTO?> GetById(long newsId);
    Task<NewsRoomSaveResult> Save(NewsRoomSaveRequest req);
    Task<NewsRoomSaveResult> Delete(long newsId);
    Task<NewsRoomSaveResult> Toggle(long newsId);
}
