/*
 * Contract for a single search history config. It is read without an id and saved or deleted with
 * the user id.
 */
using Admin.DTO;

namespace Admin.Services.SearchHistoryConfig;

public interface ISearchHistoryConfigService
{
    Task<SearchHistoryConfigDTO?> Get();
    Task<bool> Save(SearchHistoryConfigSaveRequest req, long currentUserId);
    Task<bool> Delete(int id, long currentUserId);
}
