/*
 * Keeps an in-memory two-way map between the names and ids of active permissions. It is filled by
 * a blocking query when the object is constructed and again on each Invalidate call. All lookups
 * read one immutable Snapshot reference, which Refresh replaces in a single assignment. A reader
 * therefore sees either the old pair of maps or the new pair, never a mix.
 */
using Admin.Repository.Connection;
using Dapper;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.Permissions;

/// <summary>
/// Snapshot of the active permissions. Loaded on construction and reloaded on <see cref="Invalidate"/>.
/// </summary>
public class PermissionCatalog : IPermissionCatalog
{
    private sealed record Snapshot(IReadOnlyDictionary<string, int> NameToId,
                                   IReadOnlyDictionary<int, string> IdToName)
    {
        public static Snapshot Empty { get; } = new(
            new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase),
            new Dictionary<int, string>());
    }

    private readonly IDbConnectionFactory _cf;
    private readonly ILogger<PermissionCatalog> _logger;
    private Snapshot _snapshot = Snapshot.Empty;

    public PermissionCatalog(IDbConnectionFactory cf, ILogger<PermissionCatalog> logger)
    {
        _cf = cf;
        _logger = logger;
        Refresh();
    }

    /// <summary>
    /// Blank names return null without a lookup; other names match case-insensitively.
    /// </summary>
    public int? IdFor(string name)
        => string.IsNullOrWhiteSpace(name)
            ? null
            : _snapshot.NameToId.TryGetValue(name, out var id) ? id : null;

    public string? NameFor(int id)
        => _snapshot.IdToName.TryGetValue(id, out var name) ? name : null;

    public IReadOnlyList<string> NamesFor(IEnumerable<int> ids)
    {
        // The snapshot is read once into a local, so every id in the loop is resolved against the
        // same maps even if a refresh happens meanwhile. Unknown ids are left out, so the result
        // can be shorter than the input.
        var snap = _snapshot;
        var result = new List<string>();
        foreach (var id in ids)
            if (snap.IdToName.TryGetValue(id, out var n)) result.Add(n);
        return result;
    }

    public void Invalidate() => Refresh();

    private void Refresh()
    {
        try
        {
            using var conn = _cf.Create();
            var rows = conn.Query<(int Id, string Name)>(
                "SELECT Id, Name FROM dbo.GalvazoPermissionnew WHERE IsActive = 1");

            var nameToId = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var idToName = new Dictionary<int, string>();

            foreach (var (id, name) in rows)
            {
                if (string.IsNullOrWhiteSpace(name)) continue;
                // If two active rows share a name regardless of case, the id of whichever row
                // comes later in the result wins in NameToId, while IdToName keeps both ids.
                nameToId[name] = id;
                idToName[id]   = name;
            }

            _snapshot = new Snapshot(nameToId, idToName);
            _logger.LogInformation("Permission catalog refreshed: {Count} active permissions", nameToId.Count);
        }
        catch (Exception ex)
        {
            // Never crash the host over a flaky catalog refresh — keep the previous snapshot.
            _logger.LogError(ex, "Failed to refresh permission catalog — keeping previous snapshot of {Count} entries",
                _snapshot.NameToId.Count);
        }
    }
}
