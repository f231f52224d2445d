/*
 * Defines the result a tax-configuration save returns: a success flag, an int id and a message.
 */
using Admin.DTO;

namespace Admin.Services.TaxConfiguration;

/// <summary>Result envelope returned by Save for tax-config insert/update flows.</summary>
public class TaxSaveResult
{
    public bool Success { get; set; }
    public int Id { get; set; }
    public string Message { get; set; }
}
