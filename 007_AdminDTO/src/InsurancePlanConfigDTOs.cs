/*
 * Insurance plan codes per country: the stored row, and the save request that carries several
 * insurance codes for one country at once.
 */
namespace Admin.DTO;

public class InsurancePlanConfigItemDTO
{
    public int Id { get; set; }
    public string? Country { get; set; }
    public string? InsuranceCode { get; set; }
    public bool IsActive { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? CreatedDate { get; set; }
}

public class InsurancePlanConfigSaveRequest
{
    public int Id { get; set; }
    public string? Country { get; set; }
    public string[]? lstInsuranceCode { get; set; }
    public bool IsActive { get; set; }
}
