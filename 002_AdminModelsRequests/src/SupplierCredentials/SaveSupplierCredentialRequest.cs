/*
 * Validated save request for a supplier credential, its branch list and its key/value pairs.
 * Company and API ids must be at least 1, and the name must be non-blank and at most 200
 * characters. At least one branch is required. KeyValues may be empty, but each entry needs a
 * non-blank key of up to 200 characters, and its value is capped at 2000.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace Admin.Models.Requests.SupplierCredentials;

public sealed class SaveSupplierCredentialRequest
{
    public int HapId { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "Company is required")]
    public int CompanyId { get; set; }

    [Range(1, int.MaxValue, ErrorMessage = "API is required")]
    public int ApiId { get; set; }

    [Required(AllowEmptyStrings = false, ErrorMessage = "Credential Name is required")]
    [MaxLength(200)]
    public string CredentialName { get; set; } = null!;

    [MinLength(1, ErrorMessage = "At least one branch is required")]
    public List<int> Branches { get; set; } = [];

    public List<SaveSupplierKeyValue> KeyValues { get; set; } = [];
}

public sealed class SaveSupplierKeyValue
{
    public int Id { get; set; }

    [Required(AllowEmptyStrings = false, ErrorMessage = "Key is required")]
    [MaxLength(200)]
    public string Key { get; set; } = null!;

    [MaxLength(2000)]
    public string? Value { get; set; }

    public int Flag { get; set; }
}
