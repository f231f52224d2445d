/*
 * Contract for search-history configuration: list, separate save and update calls that take the
 * same request type, and delete by int id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.SearchHistoryConfig;

public interface ISearchHistoryConfigRepository
{
    Task<List<SearchHistoryConfigDTO>> List();
    Task<int> Save(SearchHistoryConfigSaveRequest req);
    Task<int> Update(SearchHistoryConfigSaveRequest req);
    Task<int> Delete(int id);
}
