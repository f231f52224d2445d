/*
 * After-sales payment charge settings: the row mapped from GetAfterSalesPaymentSettings and
 * EditAfterSalesPaymentSettings (ids, company and supplier charges with their percentage flags,
 * display names), and the save request sent to SaveAfterSalesPaymentSettings, whose percentage
 * flags travel as ints where 1 means true.
 */
namespace Admin.DTO;

public class AfterSalesPaymentSettingsDTO
{
    public long AfterSalePId { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int APIId { get; set; }
    public bool IsActive { get; set; }
    public double CompanyCharge { get; set; }
    public double SupplierCharge { get; set; }
    public bool SIsPercentage { get; set; }
    public bool CIsPercentage { get; set; }
    public int SalesType { get; set; }
    public string? APIName { get; set; }
    public string? BranchName { get; set; }
    public string? AgencyName { get; set; }
}

public class AfterSalesPaymentSettingsSaveRequest
{
    public long AfterSalePId { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public bool IsActive { get; set; }
    public int APIId { get; set; }
    public int SalesType { get; set; }
    public double CompanyCharge { get; set; }
    public double SupplierCharge { get; set; }
    public int SIsPercentage { get; set; }
    public int CIsPercentage { get; set; }
}
