/*
 * Id-and-name pairs for criteria and search module type choices; the names may be null.
 */
namespace Admin.DTO;

public class CriteriaOption
{
    public int CriteriaID { get; set; }
    public string? CriteriaName { get; set; }
}

public class SearchModuleTypeOption
{
    public int SearchModuleTypeId { get; set; }
    public string? SearchModuleTypeName { get; set; }
}
