/*
 * Declares listing, lookup, save and delete for plain key/value settings addressed by their key
 * string.
 */
using Admin.DTO;

namespace Admin.Services.KeyManagement;

public interface IKeyManagementService
{
    Task<List<KeyValueItemDTO>> List(string? filter);
    Task<KeyValueItemDTO?> GetByKey(string key);
    Task<bool> Save(string key, string? value, long currentUserId);
    Task<bool> Delete(string key, long currentUserId);
}
