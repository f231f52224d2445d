/*
 * Declares the operations on translated interface texts: listing languages, searching keys,
 * loading one key with a value per language, saving one key's values for several cultures at once,
 * and deleting.
 */
using Admin.DTO;

namespace Admin.Services.ResourceKeys;

public interface IResourceKeyService
{
    /// <summary>All configured languages</summary>
    Task<List<ResourceLanguageDTO>> GetLanguages();

    /// <summary>Distinct resource keys, optionally filtered by key prefix and/or value prefix.</summary>
    Task<List<ResourceKeyListItemDTO>> Search(string? keyFilter, string? valueFilter);

    /// <summary>One key, with a value for every language; null when the key does not exist</summary>
    Task<ResourceKeyDetailDTO?> GetByKey(string resourceKey, bool isApp);

    /// <summary>Upserts one key across all given cultures; returns number saved</summary>
    Task<int> Save(string resourceKey, bool isApp, IEnumerable<SaveResourceCultureValueInput> cultureValues);

    /// <summary>
    /// Deletes by numeric resource id, while the other key operations address a key by its name and
    /// app flag.
    /// </summary>
    Task<int> Delete(int resourceId);
}
