/*
 * Carries WhatsApp service-charge settings, each tied to an IATA branch, agency and transaction
 * type: a listed setting with the joined names, and the save request whose fields go out as
 * UpdateWhatsappSettings parameters.
 */
namespace Admin.DTO;

public class WhatsappSettingsDTO
{
    public long WhatsappsettingsID { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public decimal ServiceCharge { get; set; }
    public bool IsActive { get; set; }
    public bool IsPercentage { get; set; }
    public DateTime? ModifiedDate { get; set; }
    public string AgencyName { get; set; }
    public string TransactionName { get; set; }
    public string IataBranchName { get; set; }
}

public class WhatsappSettingsSaveRequest
{
    public long WhatsappsettingsID { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public decimal ServiceCharge { get; set; }
    public bool IsPercentage { get; set; }
    public bool IsActive { get; set; }
}
