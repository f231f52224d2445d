/*
 * Builds the per-API key option lookup from an XML file. Its root holds api elements with an
 * integer id attribute, and each has key children carrying name, type and value.
 */
using System.Xml.Linq;
using Admin.DTO;
using Microsoft.Extensions.Logging;

namespace Admin.Services.SupplierCredentials;

public class SupplierKeysXmlSource : ISupplierKeysSource
{
    private readonly string _xmlPath;
    private readonly ILogger<SupplierKeysXmlSource> _logger;

    public SupplierKeysXmlSource(string xmlPath, ILogger<SupplierKeysXmlSource> logger)
    {
        _xmlPath = xmlPath;
        _logger = logger;
    }

    public Dictionary<int, List<SupplierApiKeyOption>> Load()
    {
        Dictionary<int, List<SupplierApiKeyOption>> result = new Dictionary<int, List<SupplierApiKeyOption>>();
        // A missing file is logged and gives an empty lookup rather than an exception.
        if (!File.Exists(_xmlPath))
        {
            _logger.LogWarning("Keys.xml not found at {Path} — supplier credentials key picker will be empty", _xmlPath);
            return result;
        }

        try
        {
            XDocument doc = XDocument.Load(_xmlPath);
            IEnumerable<XElement> apiElements = doc.Root?.Elements("api") ?? Enumerable.Empty<XElement>();

            foreach (XElement api in apiElements)
            {
                string idText = api.Attribute("id")?.Value;
                // An api element without an integer id is skipped.
                if (!int.TryParse(idText, out int apiId)) continue;

                // A missing child element casts to null, and keys with a null or empty value are
                // dropped.
                List<SupplierApiKeyOption> keys = api.Elements("key")
                    .Select(k => new SupplierApiKeyOption
                    {
                        Name = (string)k.Element("name"),
                        Type = (string)k.Element("type"),
                        Value = (string)k.Element("value"),
                    })
                    .Where(o => !string.IsNullOrEmpty(o.Value))
                    .ToList();
                // A repeated api id overwrites the earlier list.
                result[apiId] = keys;
            }
        }
        catch (Exception ex)
        {
            // After an error the lookup holds only the entries added before it, which is none when
            // the document itself fails to load.
            _logger.LogError(ex, "Failed to parse Keys.xml at {Path}", _xmlPath);
        }

        return result;
    }
}
