/*
 * Carries a branch create-or-edit form and converts it to an IATABranchDTO for the layer below.
 * The request holds address, currency, contact and partner fields, plus nested contacts, bank
 * details, certificates and a credit record, with no validation attributes. ToDto copies each
 * property one to one. A field added to the request must also be added there, or it is dropped on
 * conversion.
 */
using Admin.DTO;
using System.Collections.Generic;

namespace Admin.Models.Requests.Branches;

public sealed class SaveBranchRequest
{
    public int IATABranchId { get; set; }
    public int CompanyId { get; set; }
    public long BranchUnitId { get; set; }
    public int BranchUnitType { get; set; }
    public string? BranchName { get; set; }
    public string? AddressLine1 { get; set; }
    public string? AddressLine2 { get; set; }
    public string? AddressLine3 { get; set; }
    public string? CityCode { get; set; }
    public string? CurrencyCode { get; set; }
    public int DecimalPoints { get; set; }
    public string? PhonefieldText { get; set; }
    public string? Email { get; set; }
    public string? NotficationEmail { get; set; }
    /// <summary>
    /// IsActive defaults to true, so an omitted value keeps the branch active.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public string? CountryCode { get; set; }
    public string? CountryCodes { get; set; }
    public string? CustomerTypes { get; set; }
    public long Partner_id { get; set; }
    public List<BranchContactDTO>? Contacts { get; set; }
    public List<BranchBankInfoDTO>? BankInformations { get; set; }
    public List<BranchCertificateDTO>? CertificationDocuments { get; set; }
    public BranchCreditDepositDTO? Credit { get; set; }

    /// <summary>
    /// The lists and the Credit object are assigned by reference, so the DTO and the request share
    /// the same instances rather than copies.
    /// </summary>
    public IATABranchDTO ToDto() => new()
    {
        IATABranchId = IATABranchId,
        CompanyId = CompanyId,
        BranchUnitId = BranchUnitId,
        BranchUnitType = BranchUnitType,
        BranchName = BranchName,
        IsActive = IsActive,
        AddressLine1 = AddressLine1,
        AddressLine2 = AddressLine2,
        AddressLine3 = AddressLine3,
        CityCode = CityCode,
        CurrencyCode = CurrencyCode,
        DecimalPoints = DecimalPoints,
        PhonefieldText = PhonefieldText,
        Email = Email,
        NotficationEmail = NotficationEmail,
        CountryCode = CountryCode,
        CountryCodes = CountryCodes,
        CustomerTypes = CustomerTypes,
        Partner_id = Partner_id,
        Contacts = Contacts,
        BankInformations = BankInformations,
        CertificationDocuments = CertificationDocuments,
        Credit = Credit
    };
}
