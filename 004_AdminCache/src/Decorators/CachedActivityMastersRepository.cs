/*
 * Wraps an activity master repository so that its eight list reads go through HybridCache and its
 * writes clear the lists they change. Each family has a Get method that builds its key from the
 * onlyActive flag and fills the entry from the inner repository on a miss. Each family also has a
 * Save method and, for all but age ranges, a Delete method; these call the inner repository first
 * and then a private Invalidate helper. The helpers remove one family's two keys by name, so a
 * write in one family leaves the other seven cached. Entries also carry a shared tag, which the
 * helpers never remove by.
 */
using Admin.DTO;
using Admin.Repository.ActivityMasters;
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache.Decorators;

/// <summary>
/// Cache decorator over <see cref="IActivityMastersRepository"/> covering the
/// 8 activity sub-master families.
///
/// Every read is cached per onlyActive flag and tagged tag:activity-masters:v1.
/// A successful Save / Delete removes BOTH the active-only and the full list of its family.
/// </summary>
internal sealed class CachedActivityMastersRepository : IActivityMastersRepository
{
    /// <summary>
    /// The wrapped repository that does the real reads and writes; every cache miss and every write
    /// ends up here.
    /// </summary>
    private readonly IActivityMastersRepository _inner;
    private readonly HybridCache _cache;

    public CachedActivityMastersRepository(IActivityMastersRepository inner, HybridCache cache)
    {
        _inner = inner;
        _cache = cache;
    }

  #region Features

    public async Task<List<ActivityFeatureMasterDTO>> GetFeatures(bool onlyActive)
    {
        // On a hit the stored list is returned without calling _inner. On a miss the factory runs
        // GetFeatures, and its result is stored under the key with the Lookups options and the
        // tag. The flag values true and false map to separate keys, so each list is fetched and
        // stored on its own.
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityFeatures(onlyActive),
            async _ => await _inner.GetFeatures(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    /// <summary>
    /// The write runs first and the clearing comes afterwards, because clearing before the write
    /// could let a concurrent read refill the entry with the old rows. A result of 0 leaves both
    /// cached lists in place. If the inner call throws, nothing is cleared and the exception
    /// reaches the caller.
    /// </summary>
    public async Task<int> SaveFeature(ActivityFeatureMasterDTO dto)
    {
        var rows = await _inner.SaveFeature(dto);
        if (rows > 0) await InvalidateFeatures();
        return rows;
    }

    /// <summary>
    /// onlyDisable is passed through unchanged, and either kind of delete clears both feature lists
    /// when it reports affected rows.
    /// </summary>
    public async Task<int> DeleteFeature(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteFeature(id, onlyDisable);
        if (rows > 0) await InvalidateFeatures();
        return rows;
    }

  #endregion

  #region Age Ranges

    /// <summary>
    /// Same read pattern as GetFeatures, with its own key for each flag value.
    /// </summary>
    public async Task<List<AgeRangeMasterDTO>> GetAgeRanges(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityAgeRanges(onlyActive),
            async _ => await _inner.GetAgeRanges(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    /// <summary>
    /// Age ranges have only a Save method here; a positive row count clears both age-range lists.
    /// </summary>
    public async Task<int> SaveAgeRange(AgeRangeMasterDTO dto)
    {
        var rows = await _inner.SaveAgeRange(dto);
        if (rows > 0) await InvalidateAgeRanges();
        return rows;
    }

  #endregion

  #region Tour Categories

    public async Task<List<TourCategoryMasterDTO>> GetTourCategories(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityTourCategories(onlyActive),
            async _ => await _inner.GetTourCategories(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    /// <summary>
    /// The inner call returns the saved id rather than a row count, so success is judged by id &gt;
    /// 0, and an id of 0 leaves the cache untouched. Tour types, cities and regions follow the same
    /// rule.
    /// </summary>
    public async Task<long> SaveTourCategory(TourCategoryMasterDTO dto)
    {
        var id = await _inner.SaveTourCategory(dto);
        if (id > 0) await InvalidateTourCategories();
        return id;
    }

    /// <summary>
    /// Delete in this family still returns a row count, so it tests rows &gt; 0 even though Save
    /// tests the id.
    /// </summary>
    public async Task<int> DeleteTourCategory(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteTourCategory(id, onlyDisable);
        if (rows > 0) await InvalidateTourCategories();
        return rows;
    }

  #endregion

  #region Tour Types

    /// <summary>
    /// Same read pattern; the tour types key is built per flag value.
    /// </summary>
    public async Task<List<TourTypeMasterDTO>> GetTourTypes(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityTourTypes(onlyActive),
            async _ => await _inner.GetTourTypes(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    public async Task<long> SaveTourType(TourTypeMasterDTO dto)
    {
        var id = await _inner.SaveTourType(dto);
        if (id > 0) await InvalidateTourTypes();
        return id;
    }

    public async Task<int> DeleteTourType(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteTourType(id, onlyDisable);
        if (rows > 0) await InvalidateTourTypes();
        return rows;
    }

  #endregion

  #region Tour Themes

    public async Task<List<TourThemeMasterDTO>> GetTourThemes(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityTourThemes(onlyActive),
            async _ => await _inner.GetTourThemes(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    /// <summary>
    /// Tour themes save with a row count, as features and theme categories do.
    /// </summary>
    public async Task<int> SaveTourTheme(TourThemeMasterDTO dto)
    {
        var rows = await _inner.SaveTourTheme(dto);
        if (rows > 0) await InvalidateTourThemes();
        return rows;
    }

    public async Task<int> DeleteTourTheme(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteTourTheme(id, onlyDisable);
        if (rows > 0) await InvalidateTourThemes();
        return rows;
    }

  #endregion

  #region Cities

    /// <summary>
    /// Same read pattern; the tour cities key is built per flag value.
    /// </summary>
    public async Task<List<TourCityMasterDTO>> GetTourCities(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityTourCities(onlyActive),
            async _ => await _inner.GetTourCities(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    public async Task<long> SaveTourCity(TourCityMasterDTO dto)
    {
        var id = await _inner.SaveTourCity(dto);
        if (id > 0) await InvalidateTourCities();
        return id;
    }

    public async Task<int> DeleteTourCity(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteTourCity(id, onlyDisable);
        if (rows > 0) await InvalidateTourCities();
        return rows;
    }

  #endregion

  #region Regions

    /// <summary>
    /// Same read pattern; the tour regions key is built per flag value.
    /// </summary>
    public async Task<List<TourRegionMasterDTO>> GetTourRegions(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityTourRegions(onlyActive),
            async _ => await _inner.GetTourRegions(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    public async Task<long> SaveTourRegion(TourRegionMasterDTO dto)
    {
        var id = await _inner.SaveTourRegion(dto);
        if (id > 0) await InvalidateTourRegions();
        return id;
    }

    public async Task<int> DeleteTourRegion(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteTourRegion(id, onlyDisable);
        if (rows > 0) await InvalidateTourRegions();
        return rows;
    }

  #endregion

  #region Theme Categories

    /// <summary>
    /// Same read pattern; the theme categories key is built per flag value.
    /// </summary>
    public async Task<List<ThemeCategoryMasterDTO>> GetThemeCategories(bool onlyActive)
    {
        return await _cache.GetOrCreateAsync(
            CacheKeys.ActivityThemeCategories(onlyActive),
            async _ => await _inner.GetThemeCategories(onlyActive),
            CacheDurations.Lookups,
            tags: new[] { "tag:activity-masters:v1" });
    }

    public async Task<int> SaveThemeCategory(ThemeCategoryMasterDTO dto)
    {
        var rows = await _inner.SaveThemeCategory(dto);
        if (rows > 0) await InvalidateThemeCategories();
        return rows;
    }

    public async Task<int> DeleteThemeCategory(long id, bool onlyDisable)
    {
        var rows = await _inner.DeleteThemeCategory(id, onlyDisable);
        if (rows > 0) await InvalidateThemeCategories();
        return rows;
    }

  #endregion

  #region Cache Invalidation Helpers

    /// <summary>
    /// Removes the active-only list and the full feature list by key. For example, after
    /// SaveFeature returns 1, the next GetFeatures(true) and GetFeatures(false) both miss and
    /// reload from _inner. The two removals run one after the other, so an exception from the first
    /// skips the second.
    /// </summary>
    private async Task InvalidateFeatures()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityFeatures(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityFeatures(onlyActive: false));
    }

    /// <summary>
    /// Each helper from here on mirrors InvalidateFeatures for its own family's pair of keys.
    /// </summary>
    private async Task InvalidateAgeRanges()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityAgeRanges(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityAgeRanges(onlyActive: false));
    }

    private async Task InvalidateTourCategories()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityTourCategories(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityTourCategories(onlyActive: false));
    }

    private async Task InvalidateTourTypes()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityTourTypes(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityTourTypes(onlyActive: false));
    }

    private async Task InvalidateTourThemes()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityTourThemes(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityTourThemes(onlyActive: false));
    }

    private async Task InvalidateTourCities()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityTourCities(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityTourCities(onlyActive: false));
    }

    private async Task InvalidateTourRegions()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityTourRegions(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityTourRegions(onlyActive: false));
    }

    private async Task InvalidateThemeCategories()
    {
        await _cache.RemoveAsync(CacheKeys.ActivityThemeCategories(onlyActive: true));
        await _cache.RemoveAsync(CacheKeys.ActivityThemeCategories(onlyActive: false));
    }

  #endregion
}
