/*
 * Carries customer tax rules as a list row and a save request. Property, place of supply, supplier
 * location, tax applied on and applicable tax are int ids, and the row adds a display name next to
 * each. The row also records who created and who last changed the rule, with the dates.
 */
namespace Admin.DTO;

public class TaxManagementCustomerRow
{
    public int Id { get; set; }
    public int PropertyId { get; set; }
    public string PropertyName { get; set; }
    public int PlaceOfSupply { get; set; }
    public string PlaceOfSupplyName { get; set; }
    public int SupplierLocation { get; set; }
    public string SupplierLocationName { get; set; }
    public int ApplyTax { get; set; }
    /// <summary>
    /// The validity dates may be null, and the price range is a pair of doubles; nothing here
    /// checks that From is not after To.
    /// </summary>
    public DateTime? ValidityFrom { get; set; }
    public DateTime? ValidityTo { get; set; }
    public double PriceFrom { get; set; }
    public double PriceTo { get; set; }
    public bool ExcludeSupplierCommission { get; set; }
    public int Markup { get; set; }
    public int PaymentGateWayCharge { get; set; }
    public int TaxAppliedOn { get; set; }
    public string TaxApplied { get; set; }
    public int ApplicableTax { get; set; }
    public string ApplicableTaxName { get; set; }
    public int TaxType { get; set; }
    public int HapId { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedDate { get; set; }
    public string ModifiedBy { get; set; }
    public DateTime? ModifiedDate { get; set; }
}

public class SaveTaxManagementCustomerRequest
{
    public int Id { get; set; }
    public int PropertyId { get; set; }
    public int PlaceOfSupply { get; set; }
    public int SupplierLocation { get; set; }
    public int ApplyTax { get; set; }
    public DateTime? ValidityFrom { get; set; }
    public DateTime? ValidityTo { get; set; }
    public double PriceFrom { get; set; }
    public double PriceTo { get; set; }
    public bool ExcludeSupplierCommission { get; set; }
    public int Markup { get; set; }
    public int PaymentGateWayCharge { get; set; }
    public int TaxAppliedOn { get; set; }
    public int ApplicableTax { get; set; }
    public int HapId { get; set; }
    /// <summary>
    /// TaxType starts at 1 unless the caller sets it; the other int ids start at 0.
    /// </summary>
    public int TaxType { get; set; } = 1;
}
