/*
 * Models one IATABranch with its company, branch unit, address, currency and contact details,
 * together with the child records edited with it: contacts, bank accounts, certificate documents
 * and a single credit and deposit record. Because the children are held as nullable lists and a
 * nullable object, a branch can be loaded or sent without them. Each child carries its own id, and
 * bank and certificate rows start active.
 */
namespace Admin.DTO
{
    public class IATABranchDTO
    {
        public int IATABranchId { get; set; }
        public int CompanyId { get; set; }
        public string? CompanyName { get; set; }
        public long BranchUnitId { get; set; }
        public string? BranchUnit { get; set; }
        public int BranchUnitType { get; set; }
        public string? BranchName { get; set; }
        public bool EnableBank { get; set; }
        public string? AddressLine1 { get; set; }
        public string? AddressLine2 { get; set; }
        public string? AddressLine3 { get; set; }
        public string? CityCode { get; set; }
        public string? CurrencyCode { get; set; }
        public int DecimalPoints { get; set; }
        public string? PhonefieldText { get; set; }
        public string? Email { get; set; }
        public string? NotficationEmail { get; set; }
        public string? CountryCode { get; set; }
        /// <summary>
        /// CountryCodes and CustomerTypes are single strings that sit beside the singular
        /// CountryCode, so several selections travel in one value.
        /// </summary>
        public string? CountryCodes { get; set; }
        public string? CustomerTypes { get; set; }
        public long Partner_id { get; set; }
        /// <summary>
        /// Unlike the lists in the other types here, these start as null, so code must check them
        /// before adding to them or iterating over them.
        /// </summary>
        public List<BranchContactDTO>? Contacts { get; set; }
        public List<BranchBankInfoDTO>? BankInformations { get; set; }
        public List<BranchCertificateDTO>? CertificationDocuments { get; set; }
        public BranchCreditDepositDTO? Credit { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class BranchContactDTO
    {
        public long BranchContactId { get; set; }
        public string? BranchContactName { get; set; }
        public string? BranchContactPhone { get; set; }
        public string? BranchContactMobile { get; set; }
        public string? BranchContactEmail { get; set; }
        public int BranchFlag { get; set; }
    }

    public class BranchBankInfoDTO
    {
        public long BankInfoId { get; set; }
        public string? BankName { get; set; }
        public string? AccountNumber { get; set; }
        public string? IFC_Swift_Code { get; set; }
        public bool IsActive { get; set; } = true;
    }

    public class BranchCertificateDTO
    {
        public long BranchCertificateId { get; set; }
        public string? CertificateDocumentName { get; set; }
        public string? CertificateDocumentURL { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool IsActive { get; set; } = true;
        /// <summary>
        /// CertificateFlag starts at 1, so a certificate created without setting it carries that
        /// value.
        /// </summary>
        public int CertificateFlag { get; set; } = 1;
    }

    public class BranchCreditDepositDTO
    {
        public int chbLimit { get; set; }
        public int WalletAccountType { get; set; }
        public decimal MaxCreditLimit { get; set; }
        public decimal CreditBalance { get; set; }
        public decimal Deposit { get; set; }
        public decimal DepositBalance { get; set; }
        /// <summary>
        /// Only the credit dates are nullable. All the amounts are non-nullable decimals that read
        /// 0 when unset, so a zero balance and a missing one look the same.
        /// </summary>
        public DateTime? CreditStartDate { get; set; }
        public DateTime? CreditEndDate { get; set; }
        public decimal NotificationLimit { get; set; }
        public int CreditPeriodDays { get; set; }
        public int ReserveAmountType { get; set; }
        public decimal ReserveAmount { get; set; }
        public decimal ReservePercentageValue { get; set; }
        public decimal BranchUnitAllocatedAmnt { get; set; }
    }
}
