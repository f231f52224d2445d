/*
 * Carries tax regions as a list row and a save request with the same fields. Countries is a single
 * string rather than a list, and a new request starts active.
 */
namespace Admin.DTO;

public class TaxRegionRow
{
    public int RegionId { get; set; }
    public string RegionCode { get; set; }
    public string RegionName { get; set; }
    public string Countries { get; set; }
    public bool IsActive { get; set; }
}

public class SaveTaxRegionRequest
{
    public int RegionId { get; set; }
    public string RegionCode { get; set; }
    public string RegionName { get; set; }
    public string Countries { get; set; }
    public bool IsActive { get; set; } = true;
}
