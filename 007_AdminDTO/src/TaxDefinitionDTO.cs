/*
 * Carries tax definitions as a list row, which also records who created each one and when, and as
 * a save request with the editable fields only.
 */
namespace Admin.DTO;

public class TaxDefinitionRow
{
    public int Id { get; set; }
    public string Code { get; set; }
    public string Title { get; set; }
    public string Tax_Scope { get; set; }
    public decimal ApplicablePer { get; set; }
    public string Tax_Type { get; set; }
    public bool IsShow_Financial_Doc { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedDate { get; set; }
}

public class SaveTaxDefinitionRequest
{
    public int Id { get; set; }
    public string Code { get; set; }
    public string Title { get; set; }
    /// <summary>
    /// Tax_Scope and Tax_Type start with fixed text values when the caller leaves them out.
    /// </summary>
    public string Tax_Scope { get; set; } = "Applicable";
    public decimal ApplicablePer { get; set; }
    public string Tax_Type { get; set; } = "Output Tax";
    public bool IsShow_Financial_Doc { get; set; }
}
