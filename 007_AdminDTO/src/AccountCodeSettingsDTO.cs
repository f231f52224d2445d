/*
 * Account code settings in two shapes: the row read back from the list and by-id procedures (id,
 * branch and agency with their names, account code, service charge, user and date; the toggle
 * inverts its IsActive flag), and the save request with the branch, agency, account code and
 * service charge that SaveAccountCodeSettings takes.
 */
namespace Admin.DTO;

public class AccountCodeSettingsRow
{
    public long ACID { get; set; }
    public int IATABranchId { get; set; }
    public string? BranchName { get; set; }
    public long AgencyId { get; set; }
    public string? AgencyName { get; set; }
    public string? AccountCode { get; set; }
    public decimal ServiceCharge { get; set; }
    public bool IsPercentage { get; set; }
    public bool IsActive { get; set; }
    public string? UserName { get; set; }
    public DateTime? ModifiedDate { get; set; }
}

public class SaveAccountCodeSettingsRequest
{
    public long AccountcodesettingsID { get; set; }
    public int IATABranchId { get; set; }
    public long AgencyId { get; set; }
    public decimal ServiceCharge { get; set; }
    public bool IsPercentage { get; set; }
    public bool IsActive { get; set; }
    public string? AccountCode { get; set; }
}
