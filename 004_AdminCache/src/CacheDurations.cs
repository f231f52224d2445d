/*
 * Defines the named expiry presets that callers pass to HybridCache, ranging from six hours for
 * Stable down to five minutes for Detail. Each preset sets the overall Expiration and the
 * in-memory LocalCacheExpiration to the same span.
 */
using Microsoft.Extensions.Caching.Hybrid;

namespace Admin.Cache;

public static class CacheDurations
{
    public static readonly HybridCacheEntryOptions Stable = new()
    {
        Expiration = TimeSpan.FromHours(6),
        LocalCacheExpiration = TimeSpan.FromHours(6),
    };

    /// <summary>
    /// This preset is also the default for any call that passes no options, as set in
    /// AddAdminCache.
    /// </summary>
    public static readonly HybridCacheEntryOptions Lookups = new()
    {
        Expiration = TimeSpan.FromHours(1),
        LocalCacheExpiration = TimeSpan.FromHours(1),
    };

    public static readonly HybridCacheEntryOptions Resources = new()
    {
        Expiration = TimeSpan.FromMinutes(30),
        LocalCacheExpiration = TimeSpan.FromMinutes(30),
    };

    public static readonly HybridCacheEntryOptions ActiveLists = new()
    {
        Expiration = TimeSpan.FromMinutes(15),
        LocalCacheExpiration = TimeSpan.FromMinutes(15),
    };

    public static readonly HybridCacheEntryOptions Detail = new()
    {
        Expiration = TimeSpan.FromMinutes(5),
        LocalCacheExpiration = TimeSpan.FromMinutes(5),
    };
}
