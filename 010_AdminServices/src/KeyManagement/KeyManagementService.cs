/*
 * A thin layer over the key/value repository that rejects blank keys and trims the key before each
 * write.
 */
using Admin.Repository.KeyManagement;
using Admin.DTO;

namespace Admin.Services.KeyManagement;

public class KeyManagementService : IKeyManagementService
{
    private readonly IKeyManagementRepository _repository;

    public KeyManagementService(IKeyManagementRepository repository)
    {
        _repository = repository;
    }

    public async Task<List<KeyValueItemDTO>> List(string? filter)
        => await _repository.List(filter);

    public async Task<KeyValueItemDTO?> GetByKey(string key)
        => string.IsNullOrWhiteSpace(key) ? null : await _repository.GetByKey(key);

    public async Task<bool> Save(string key, string? value, long currentUserId)
    {
        if (string.IsNullOrWhiteSpace(key)) return false;
        // The repository's result is not inspected, so true only means the call completed without
        // throwing.
        await _repository.Save(key.Trim(), value);
        return true;
    }

    public async Task<bool> Delete(string key, long currentUserId)
    {
        if (string.IsNullOrWhiteSpace(key)) return false;
        // As in Save, true is returned once the repository call completes.
        await _repository.Delete(key.Trim());
        return true;
    }
}
