/*
 * Account code settings in two shapes: the row read back from the list and by-id procedures, whose
 * IsActive flag the toggle inverts, and the save request with the branch, agency, account code and
 * service charge that SaveAccountCodeSettings takes.
 */
namespace Admin.DTO;

public class AccountCodeSettingsRow
{
    public bool IsActive { get; set; }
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
