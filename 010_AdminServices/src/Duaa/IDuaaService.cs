/*
 * Lists and fetches dua content, and saves or deletes it by a long id, returning DuaaSaveResult.
 */
using Admin.DTO;

namespace Admin.Services.Duaa;

/// <summary>
/// Duaa management service — Islamic dua content displayed in the Umrah app.
/// </summary>
public interface IDuaaService
{
    Task<List<DuaaDTO>> GetAll();
    Task<DuaaDTO?> GetById(long id);
    Task<DuaaSaveResult> Save(DuaaSaveRequest req);
    Task<DuaaSaveResult> Delete(long id);
}
