/*
 * Defines the result a tax-definition save returns: a success flag, a long id and a message.
 */
using Admin.DTO;

namespace Admin.Services.TaxDefinition;

/// <summary>Result envelope returned by Save for tax-definition insert/update flows.</summary>
public class TaxDefinitionSaveResult
{
    public bool Success { get; set; }
    public long Id { get; set; }
    public string Message { get; set; }
}
