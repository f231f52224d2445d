/*
 * Contract for Tordarex virtual card entries: active-only listing, get by id, and save, disable and
 * delete calls that take the current user id and return a bool.
 */
using Admin.DTO;

namespace Admin.Services.TordarexVirtualCard;

public interface ITordarexVirtualCardService
{
    Task<List<TordarexVirtualCardItemDTO>> List(bool onlyActive);
    Task<TordarexVirtualCardItemDTO?> GetById(long id);
    Task<bool> Save(TordarexVirtualCardSaveRequest req, long currentUserId);
    Task<bool> Disable(long id, long currentUserId);
    Task<bool> Delete(long id, long currentUserId);
}
