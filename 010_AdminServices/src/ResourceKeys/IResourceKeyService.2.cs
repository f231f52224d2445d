/*
 * Contract for resource texts: list languages, search by key and value filters, and fetch or save
 * by key plus the app flag, with per-culture values.
 */
using Admin.DTO;

namespace Admin.Services.ResourceKeys;

public interface IResourceKeyService
{
    Task<List<ResourceLanguageDTO>> GetLanguages();
    Task<List<ResourceKeyListItemDTO>> Search(string keyFilter, string valueFilter);
    Task<ResourceKeyDetailDTO?> GetByKey(string resourceKey, bool isApp);
    Task<int> Save(string resourceKey, bool isApp, IEnumerable<SaveResourceCultureValueInput> cultureValues);
    /// <summary>
    /// Delete uses a numeric resource id, while fetch and save use the key.
    /// </summary>
    Task<int> Delete(int resourceId);
}
