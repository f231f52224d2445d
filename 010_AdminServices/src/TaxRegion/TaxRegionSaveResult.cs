/*
 * Defines the result a tax-region save returns: a success flag, the record id and a message.
 */
using Admin.DTO;

namespace Admin.Services.TaxRegion;

/// <summary>Result envelope returned by Save for tax-region insert/update flows.</summary>
public class TaxRegionSaveResult
{
    public bool Success { get; set; }
    public int Id { get; set; }
    public string Message { get; set; }
}
