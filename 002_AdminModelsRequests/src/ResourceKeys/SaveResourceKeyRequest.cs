/*
 * Validated save request for a resource key and its per-language values. DataAnnotations reject an
 * empty or whitespace-only key, a key over 200 characters and an empty CultureValues list. Each
 * entry needs a non-blank language code of up to 20 characters and may hold a value of up to 2000.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.Models.Requests.ResourceKeys;

public sealed class SaveResourceKeyRequest
{
    [Required(AllowEmptyStrings = false, ErrorMessage = "Resource Key is required")]
    [MaxLength(200)]
    public string Key { get; set; } = null!;

    public bool IsApp { get; set; }

    [MinLength(1, ErrorMessage = "At least one culture value is required")]
    public List<SaveResourceCultureValue> CultureValues { get; set; } = [];
}

public sealed class SaveResourceCultureValue
{
    [Required(AllowEmptyStrings = false, ErrorMessage = "Language code is required")]
    [MaxLength(20)]
    public string LangCode { get; set; } = null!;

    [MaxLength(2000)]
    public string? Value { get; set; }
}
