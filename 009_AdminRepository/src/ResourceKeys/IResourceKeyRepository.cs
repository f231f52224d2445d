/*
 * Contract for localisation resources: read all rows and the language list, save a value by
 * resource name and culture with an app flag, and delete by id. IResourceProjectName supplies one
 * read-only string value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Admin.DTO;

namespace Admin.Repository.ResourceKeys;

public interface IResourceKeyRepository
{
    Task<List<ResourceRowDTO>> GetAllRows();
    Task<List<ResourceLanguageDTO>> GetLanguages();
    Task<bool> SaveResource(string resourceName, string resourceValue, string cultureName, bool isApp);
    Task<int> Delete(int resourceId);
}

public interface IResourceProjectName
{
    string Value { get; }
}
