/*
 * Keeps a list of key/value pairs in one XML file, loading the whole file on every call and
 * rewriting it in full on every change. Keys are matched without regard to case. Save and Delete
 * run their load, change and write steps under one static lock, so two writers in the same process
 * cannot lose each other's edits. Reads take no lock and always see the file as it was last saved.
 */
using System.Xml.Linq;
using Admin.DTO;
using Microsoft.Extensions.Logging;

namespace Admin.Repository.KeyManagement;

public class KeyManagementRepository : IKeyManagementRepository
{
    private readonly IKeyManagementStorageOptions _opts;
    private readonly ILogger<KeyManagementRepository> _logger;
    /// <summary>
    /// Static so that all instances share it and serialize their writes to the file.
    /// </summary>
    private static readonly object _gate = new();

    public KeyManagementRepository(IKeyManagementStorageOptions opts, ILogger<KeyManagementRepository> logger)
    {
        _opts = opts;
        _logger = logger;
    }

    public async Task<List<KeyValueItemDTO>> List(string filter)
    {
        var all = LoadAll();
        if (string.IsNullOrWhiteSpace(filter))
        {
            return all;
        }

        // Matches keys or values that start or end with the trimmed, lower-cased filter, not ones
        // that merely contain it: " Api " matches "ApiKey" and "PublicApi" but not "MyApiKey".
        var needle = filter.Trim().ToLowerInvariant();
        return all.Where(r =>
            (r.Key?.ToLowerInvariant().StartsWith(needle) ?? false)
            || (r.Key?.ToLowerInvariant().EndsWith(needle) ?? false)
            || (r.Value?.ToLowerInvariant().StartsWith(needle) ?? false)
            || (r.Value?.ToLowerInvariant().EndsWith(needle) ?? false)).ToList();
    }

    /// <summary>
    /// Returns the first row whose key equals the given key ignoring case, or null when none does
    /// or the file cannot be read.
    /// </summary>
    public async Task<KeyValueItemDTO?> GetByKey(string key) =>
        LoadAll().FirstOrDefault(r => string.Equals(r.Key, key, StringComparison.OrdinalIgnoreCase));

    public async Task<KeyValueItemDTO> Save(string key, string value)
    {
        lock (_gate)
        {
            var all = LoadAll();
            var idx = all.FindIndex(r => string.Equals(r.Key, key, StringComparison.OrdinalIgnoreCase));
            var row = new KeyValueItemDTO { Key = key, Value = value };
            // An existing key is replaced, taking the casing of the new key; otherwise the row is
            // appended.
            if (idx >= 0)
            {
                all[idx] = row;
            }
            else
            {
                all.Add(row);
            }

            // Persist rethrows, so a failed write surfaces from Save instead of returning the row.
            Persist(all);
            return row;
        }
    }

    public async Task<int> Delete(string key)
    {
        lock (_gate)
        {
            var all = LoadAll();
            // The file is rewritten only when at least one row was removed.
            if (all.RemoveAll(r => string.Equals(r.Key, key, StringComparison.OrdinalIgnoreCase)) > 0)
            {
                Persist(all);
            }

            // This is the number of rows left after removal, not the number removed.
            return all.Count;
        }
    }

    private List<KeyValueItemDTO> LoadAll()
    {
        try
        {
            // A missing file reads as an empty list, and the first Save creates it.
            if (!File.Exists(_opts.XmlPath))
            {
                return new List<KeyValueItemDTO>();
            }

            var doc = XDocument.Load(_opts.XmlPath);
            // Accepts both a wrapper element holding a Root element and a file whose root element
            // directly holds the KeyValue elements.
            var root = doc.Root?.Element("Root") ?? doc.Root;
            if (root == null)
            {
                return new List<KeyValueItemDTO>();
            }

            return root.Elements("KeyValue")
                .Select(kv => new KeyValueItemDTO
                {
                    Key = (string?)kv.Element("key") ?? string.Empty,
                    Value = (string?)kv.Element("value"),
                }).ToList();
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "KeyManagement: failed to load XML at {Path}", _opts.XmlPath);
            // Save and Delete hold the gate; they must not rewrite the file from a failed load.
            if (Monitor.IsEntered(_gate))
            {
                throw;
            }

            return new List<KeyValueItemDTO>();
        }
    }

    private void Persist(List<KeyValueItemDTO> rows)
    {
        try
        {
            // The folder is created first so saving to a path in a new directory does not fail.
            var dir = Path.GetDirectoryName(_opts.XmlPath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            // Writes the wrapper-plus-Root layout that LoadAll reads first; null values are
            // written as empty strings, so they reload as empty strings.
            var doc = new XDocument(
                new XElement("KeysRootModel",
                    new XElement("Root",
                        rows.Select(r => new XElement("KeyValue",
                            new XElement("key", r.Key ?? string.Empty),
                            new XElement("value", r.Value ?? string.Empty))))));
            doc.Save(_opts.XmlPath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "KeyManagement: failed to persist XML at {Path}", _opts.XmlPath);
            throw;
        }
    }
}
