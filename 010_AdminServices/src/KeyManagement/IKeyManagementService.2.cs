/*
 * Contract for key-value items addressed by string key; list takes an optional filter, and the
 * value may be null on save.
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
