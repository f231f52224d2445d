/*
 * Reads and writes the search-history limit record. Get returns the first row the repository
 * lists, or null when there is none. Save picks insert or update from the request's id.
 */
using Microsoft.Extensions.Logging;
using Admin.Repository.SearchHistoryConfig;
using Admin.DTO;

namespace Admin.Services.SearchHistoryConfig;

public class SearchHistoryConfigService : ISearchHistoryConfigService
{
    private readonly ISearchHistoryConfigRepository _repository;

    public SearchHistoryConfigService(ISearchHistoryConfigRepository repository, ILogger<SearchHistoryConfigService> logger)
    {
        _repository = repository;
    }

    public async Task<SearchHistoryConfigDTO?> Get()
        => (await _repository.List()).FirstOrDefault();

    public async Task<bool> Save(SearchHistoryConfigSaveRequest req, long currentUserId)
    {
        if (req == null) return false;
        // Zero limits are accepted; only negative expiry or record limits are rejected.
        if (req.ExpiryTimeLimit < 0 || req.NoOfRecordLimit < 0) return false;
        // Only an id of exactly 0 inserts; any other id, including a negative one, goes to Update.
        int result = req.SearchConfigId == 0
            ? await _repository.Save(req)
            : await _repository.Update(req);
        return result > 0;
    }

    public async Task<bool> Delete(int id, long currentUserId)
        => id > 0 && await _repository.Delete(id) > 0;
}
