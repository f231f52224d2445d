/*
 * Translated interface texts: a stored resource row (one key in one culture), a configured
 * language, the search row with one value per language code, and the edit view of one key with a
 * value slot per language.
 */
namespace Admin.DTO;

public class ResourceRowDTO
{
    public long ResourceId { get; set; }
    public string? ResourceName { get; set; }
    public string? ResourceValue { get; set; }
    public string? Culture { get; set; }
    public string? Project { get; set; }
    public bool IsApp { get; set; }
}

public class ResourceLanguageDTO
{
    public int LangId { get; set; }
    public string? LangCode { get; set; }
    public string? LangName { get; set; }
}

public class ResourceKeyListItemDTO
{
    public long ResourceId { get; set; }
    public string ResourceKey { get; set; } = string.Empty;
    public bool IsApp { get; set; }
    /// <summary>
    /// Value per language code.
    /// </summary>
    public Dictionary<string, string?> Values { get; set; } = new();
}

public class ResourceKeyDetailDTO
{
    public string ResourceKey { get; set; } = string.Empty;
    public bool IsApp { get; set; }
    public List<ResourceKeyCultureValue> CultureValues { get; set; } = new();
}

public class ResourceKeyCultureValue
{
    public int LangId { get; set; }
    public string? LangCode { get; set; }
    public string? LangName { get; set; }
    public string? Value { get; set; }
}
