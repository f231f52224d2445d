/*
 * Builds language-by-language views of translated texts from every row the repository holds, and
 * does the filtering and grouping in memory. Search and GetByKey both load all rows plus the
 * language list, then fill one value slot per language. A language without its own row gets a
 * fallback value. Save writes each culture value through its own repository call and counts the
 * successes.
 */
using Microsoft.Extensions.Logging;
using Admin.Repository.ResourceKeys;
using Admin.DTO;

namespace Admin.Services.ResourceKeys;

/// <summary>
/// One culture's value for Save. Entries with a blank LangCode are skipped, and the code and value
/// are trimmed before storing.
/// </summary>
public class SaveResourceCultureValueInput
{
    public string? LangCode { get; set; }
    public string? Value { get; set; }
}

public class ResourceKeyService : IResourceKeyService
{
    private readonly IResourceKeyRepository _repository;

    public ResourceKeyService(IResourceKeyRepository repository, ILogger<ResourceKeyService> logger)
    {
        _repository = repository;
    }

    public async Task<List<ResourceLanguageDTO>> GetLanguages()
        => await _repository.GetLanguages();

    public async Task<List<ResourceKeyListItemDTO>> Search(string? keyFilter, string? valueFilter)
    {
        // Every call loads all rows. An empty store returns an empty list before the languages are
        // fetched.
        var rows = await _repository.GetAllRows();
        if (rows.Count == 0) return new();

        var languages = await _repository.GetLanguages();
        // The first listed language is the primary one. "en" is used when there are no languages
        // or the first has no code.
        var primaryLang = languages.FirstOrDefault()?.LangCode ?? "en";

        // When a filter is given, keep only keys whose name (or value) starts with it
        if (!string.IsNullOrWhiteSpace(keyFilter))
        {
            // Matches a case-insensitive prefix of the key name, then keeps every row whose name
            // is in the matched set. This way all cultures of a matching key survive.
            var keys = rows
                .Where(r => r.ResourceName != null && r.ResourceName.StartsWith(keyFilter, StringComparison.InvariantCultureIgnoreCase))
                .Select(r => r.ResourceName!)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            rows = rows.Where(r => r.ResourceName != null && keys.Contains(r.ResourceName)).ToList();
        }
        if (!string.IsNullOrWhiteSpace(valueFilter))
        {
            // Runs on the rows left by the key filter, and a match in any one culture keeps all
            // rows of that key. For example, if key Greeting has en "Hello" and fr "Bonjour", then
            // filter "bon" keeps both rows.
            var keys = rows
                .Where(r => r.ResourceValue != null && r.ResourceValue.StartsWith(valueFilter, StringComparison.InvariantCultureIgnoreCase))
                .Select(r => r.ResourceName)
                .Where(n => n != null)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            rows = rows.Where(r => r.ResourceName != null && keys.Contains(r.ResourceName)).ToList();
        }

        // Grouping compares names case-sensitively and splits on IsApp, so the same name stored
        // for app and non-app appears as two items.
        return rows
            .GroupBy(r => new { r.ResourceName, r.IsApp })
            .Select(g =>
            {
                // The item's ResourceId is taken from whichever row comes first in the group.
                var item = new ResourceKeyListItemDTO
                {
                    ResourceId = g.First().ResourceId,
                    ResourceKey = g.Key.ResourceName!,
                    IsApp = g.Key.IsApp
                };
                // Uses the primary culture's row, or else the group's first row.
                var primaryValue = g.FirstOrDefault(r => r.Culture == primaryLang)?.ResourceValue
                    ?? g.FirstOrDefault()?.ResourceValue;
                // Languages without a row fall back to the primary language's value
                foreach (var lang in languages)
                {
                    if (lang.LangCode != null)
                    {
                        var cell = g.FirstOrDefault(r => r.Culture == lang.LangCode);
                        // A language without a row shows the primary value, so a cell is empty
                        // only when that fallback is null.
                        item.Values[lang.LangCode] = cell?.ResourceValue ?? primaryValue;
                    }
                }
                return item;
            })
            .OrderBy(x => x.ResourceKey, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    public async Task<ResourceKeyDetailDTO?> GetByKey(string resourceKey, bool isApp)
    {
        // A blank key returns null before any rows are loaded.
        if (string.IsNullOrWhiteSpace(resourceKey)) return null;
        var rows = await _repository.GetAllRows();
        // The name match ignores case, but IsApp must match exactly.
        var matching = rows
            .Where(r => string.Equals(r.ResourceName, resourceKey, StringComparison.InvariantCultureIgnoreCase)
                        && r.IsApp == isApp)
            .ToList();

        var languages = await _repository.GetLanguages();
        var detail = new ResourceKeyDetailDTO
        {
            ResourceKey = matching.FirstOrDefault()?.ResourceName ?? resourceKey,
            IsApp = isApp
        };
        // Every language gets a slot; languages without a row fall back to the first row's value
        var primaryValue = matching.FirstOrDefault()?.ResourceValue;
        foreach (var lang in languages)
        {
            // The culture is compared to the language code with exact, case-sensitive equality.
            var cell = matching.FirstOrDefault(r => r.Culture == lang.LangCode);
            detail.CultureValues.Add(new ResourceKeyCultureValue
            {
                LangId = lang.LangId,
                LangCode = lang.LangCode,
                LangName = lang.LangName,
                Value = cell?.ResourceValue ?? primaryValue
            });
        }
        // The detail is built even when nothing matched, but null is returned then, so callers can
        // treat null as not found.
        return matching.Count > 0 ? detail : null;
    }

    public async Task<int> Save(string resourceKey, bool isApp, IEnumerable<SaveResourceCultureValueInput> cultureValues)
    {
        if (string.IsNullOrWhiteSpace(resourceKey)) return 0;
        int saved = 0;
        foreach (var cv in cultureValues)
        {
            if (string.IsNullOrWhiteSpace(cv.LangCode)) continue;
            // Only calls that return true are counted. For example, with three inputs, one with a
            // blank LangCode and one whose save fails, Save returns 1.
            if (await _repository.SaveResource(resourceKey.Trim(), cv.Value?.Trim(), cv.LangCode.Trim(), isApp))
                saved++;
        }
        return saved;
    }

    public async Task<int> Delete(int resourceId)
        => await _repository.Delete(resourceId);
}
