/*
 * Lists, loads, saves and deletes duaa records keyed by a long id.
 */
namespace Admin.Repository.Duaa;
public interface IDuaaRepository
{
    Task<List<Admin.DTO.DuaaDTO>> GetAll();
    Task<Admin.DTO.DuaaDTO?> GetById(long id);
    Task<bool> Save(Admin.DTO.DuaaSaveRequest req);
    Task<int> Delete(long id);
}
