/*
 * Carries tax configuration rules as a list row and a save request. The IGST, CGST, SGST and extra
 * tax amounts are strings, each paired with a short type code, while the net tax uses a bool
 * percentage flag instead. The row adds branch, agency, transaction type and state names and the
 * saving user beside the ids.
 */
namespace Admin.DTO;

public class TaxConfigurationRow
{
    public int TaxId { get; set; }
    public DateTime? Date { get; set; }
    public int IATABranchId { get; set; }
    public string IATABranchName { get; set; }
    public int AgencyId { get; set; }
    public string AgencyName { get; set; }
    public int TransactionTypeId { get; set; }
    public string TransactionTypeName { get; set; }
    public int SubPropertyId { get; set; }
    public string Country { get; set; }
    public string NetTax { get; set; }
    public bool NetTaxIsPercentage { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// TaxType on a row starts as the text VAT. It is separate from the IsGST and IsVAT flags, and
    /// nothing here keeps them in agreement.
    /// </summary>
    public string TaxType { get; set; } = "VAT";
    public bool IsGST { get; set; }
    public bool IsVAT { get; set; }
    public long StateId { get; set; }
    public string StateName { get; set; }
    public string StateCode { get; set; }
    public string IGST { get; set; }
    public short IsIGSTType { get; set; }
    public string CGST { get; set; }
    public short IsCGSTType { get; set; }
    public string SGST { get; set; }
    public short IsSGSTType { get; set; }
    public string ExtraTaxDesc { get; set; }
    public string ExtraTax { get; set; }
    public short IsExtraTaxType { get; set; }
    public string BookingType { get; set; }
    public string UserName { get; set; }
}

public class SaveTaxConfigurationRequest
{
    public int TaxId { get; set; }
    public int IATABranchId { get; set; }
    public int AgencyId { get; set; }
    public int TransactionTypeId { get; set; }
    public int SubPropertyId { get; set; }
    public string Country { get; set; }
    public string NetTax { get; set; }
    public bool NetTaxIsPercentage { get; set; } = true;
    public bool IsActive { get; set; } = true;
    public bool IsGST { get; set; }
    /// <summary>
    /// A new request starts with IsVAT true and IsGST false, each of the four short type codes at
    /// 1, and the rule active.
    /// </summary>
    public bool IsVAT { get; set; } = true;
    public long StateId { get; set; }
    public string IGST { get; set; }
    public short IsIGSTType { get; set; } = 1;
    public string CGST { get; set; }
    public short IsCGSTType { get; set; } = 1;
    public string SGST { get; set; }
    public short IsSGSTType { get; set; } = 1;
    public string ExtraTaxDesc { get; set; }
    public string ExtraTax { get; set; }
    public short IsExtraTaxType { get; set; } = 1;
    public string BookingType { get; set; }
}
